using UnityEngine;

/// <summary>
/// Drives an enemy with the same Controls, Physics and Animation components as a player, but walks
/// constantly instead of reading input.
/// </summary>
public class Enemy_AI : MonoBehaviour {
	public string playerType;
	private Controls playerControls;//need a reference to player controls so we can execute the usual: move, jump, etc functions
	private Physics aiPhysics;
	private Animation animations;
	public GameObject blood;
	public AudioClip boneFired;
	public AudioClip magicFired;
	public AudioClip dead;
		
	private bool onGround;
	private float speed;
	
	private bool checkToTurn;
	private bool turnsAtEdge;
	
	private bool shoots;
	private float shootTimer;
	// Use this for initialization
	void Start () {
		checkToTurn = true;
		//initialise these so that we can move, jump and shoot
		playerControls = GetComponent<Controls>();
		aiPhysics = GetComponent<Physics>();
		animations = GetComponent<Animation>();
		//start the ai in the air
		onGround = false;
		speed = 2;
		// Only objects named exactly "wizzard" or "skeleton" turn at edges and shoot.
		if (transform.name == "wizzard" || transform.name == "skeleton") {
						turnsAtEdge = true;
						shoots = true;
				} else {
						turnsAtEdge = false;
						shoots = false;
				}
	}
	
	/// <summary>
	/// Holds a constant horizontal speed of 2 in the facing direction and stops while attacking, so
	/// enemies pause to shoot.
	/// </summary>
	private void updateAIMovement()
	{
		float xVel = transform.rigidbody2D.velocity.x; //so you can change the xVelocity temporarily, we want to apply acceleration
		float yVel = transform.rigidbody2D.velocity.y;//basically it needs to remain in it's current velocity
		
		if(animations.animationState != "attack")
		{
			if (animations.direction == "left") 
			{
				xVel = -speed;
			} 
			else if(animations.direction == "right")
			{
				xVel = speed;
			}
		}else
		{
			xVel = 0;
		}
		
		transform.rigidbody2D.velocity = new Vector2(xVel,yVel);//finally sets the player's velocity
	}

	private void updateAIAnimation()
	{
		if(animations.animationState != "attack" && animations.animationState != "jump")
		{
			
			if(transform.rigidbody2D.velocity.x != 0 && animations.animationState != "walk")
			{
				animations.startWalkAnimation();
			}else if(transform.rigidbody2D.velocity.x == 0 && animations.animationState != "idle")
			{
				animations.startIdleAnimation();
			}
		}
		
	}

	/// <summary>
	/// Fires at most once per 3 s; shootTimer starts at 0, so the first shot comes once Time.time
	/// passes 3.
	/// </summary>
	private void updateAIShooting()
	{
		if (Time.time - shootTimer > 3.0f) {
	
			if(transform.name == "wizzard")
			{
				playerControls.shootRedSparkle(transform.name);
			}else
			{
				playerControls.shootBone(transform.name);
			}
			animations.startAttackAnimation();
			shootTimer = Time.time;
				}
	}
	// Update is called once per frame
	void Update () {
		
		updateAIMovement();
		updateAIAnimation();	
		if (shoots) {
						updateAIShooting ();
				}
		//we also need to do some code to ensure the AI is within the bounds of the play screen (it shoudnt really go past any 
		//of the edges besides the top one)
		
		float xPos = transform.position.x;
		float yPos = transform.position.y;
		float xVel = transform.rigidbody2D.velocity.x;
		float yVel = transform.rigidbody2D.velocity.y;//basically it needs to remain in it's current velocity
		
		// Clamps x to -12.7..12.7 and zeroes horizontal velocity at the edge; the top is left
		// open.
		float leftBounds = 12.7f;
		float rightBounds = 12.7f;
		
		if(xPos < -leftBounds)
		{
			xPos = -leftBounds;
			xVel = 0;
		}
		if(xPos > rightBounds)
		{
			xPos = rightBounds;
			xVel = 0;
		}
		
		
		
		
		if(transform.rigidbody2D.velocity.y > 0)
		{
			onGround = false;//if the velocity is upwards, they should be jumping so on ground is false
		}
		
		//if the player is moving down again aka. lost momentum of jump then the player can jump again
		if(transform.rigidbody2D.velocity.y < 0)
		{
			// Once falling, the collider becomes solid again so the enemy lands on blocks it
			// jumped through.
			collider2D.isTrigger = false;
		}
		
		// Falling below -8.1 wraps the enemy to y 6 and keeps its velocity.
		if(yPos < -8.1f) // Reset player's position at bottom
		{
			yPos = 6;
		}
		
		transform.position = new Vector3(xPos,yPos,0); //0 is the z position!
		transform.rigidbody2D.velocity = new Vector2(xVel,yVel);
	}
	
	void OnCollisionStay2D(Collision2D coll)
	{
		if(coll.transform.tag == "Block") //need to make sure only blocks are causing us to be able to jump, cant jump if falling aginst the wall
		{
			// Counts as ground only when the first contact point lies below the enemy's centre.
			if(coll.contacts[0].point.y < transform.position.y)//if object is horizontal to the player
			{
				onGround = true;//if the object is below the player's y coordinate then horizontal collision so we are on ground
				collider2D.isTrigger = false; // this is so that we can jump off any further blocks of different heights underneth of the others
			}
		}
		// checkToTurn allows one reversal per wall contact and is re-armed in OnCollisionExit2D
		// or at a turnBlock, so a wall held across frames does not flip the direction back.
		if(coll.transform.tag == "Wall" && checkToTurn) 
		{
			
			if (animations.direction == "left") {
				animations.direction = "right";
			} else if (animations.direction == "right") {
				animations.direction = "left";
			}
			checkToTurn = false;
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.transform.tag == "Block") //need to make sure only blocks are causing us to be able to jump, cant jump if falling aginst the wall
		{
			if(coll.contacts[0].point.y < transform.position.y)//if object is horizontal to the player
			{
				onGround = true;//if the object is below the player's y coordinate then horizontal collision so we are on ground
				collider2D.isTrigger = false; // this is so that we can jump off any further blocks of different heights underneth of the others
			}
		}
		
		if(coll.transform.tag == "Wall" && checkToTurn) 
		{
			
			if (animations.direction == "left") {
				animations.direction = "right";
			} else if (animations.direction == "right") {
				animations.direction = "left";
			}
			checkToTurn = false;
		}
	}
	
	void OnCollisionExit2D(Collision2D coll)
	{
		if(coll.transform.tag == "Block") //need to make sure only blocks are causing us to be able to jump, cant jump if falling aginst the wall
		{
			if(coll.contacts[0].point.y < transform.position.y)//if object is horizontal to the player
			{
				onGround = false;//if the object is below the player's y coordinate then horizontal collision so we are on ground
				collider2D.isTrigger = false; // this is so that we can jump off any further blocks of different heights underneth of the others
			}
		}

		if(coll.transform.tag == "Wall") 
		{
			
			checkToTurn = true;
		}
	}
	
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// Bullets named after this enemy's playerType are ignored, so same-type shots pass
		// through.
		if (other.tag == "Bullet" && other.name != playerType) { //this means a bullet has hit the ai!
						AudioSource.PlayClipAtPoint (dead, transform.position);
						Destroy(this.gameObject);//means its a dead ai
				}
		else if( other.tag == "turnBlock" && turnsAtEdge) {
			// turnBlock triggers mark ledges, and only edge-turning enemies reverse there.
			if (animations.direction == "left") {
				animations.direction = "right";
			} else if (animations.direction == "right") {
				animations.direction = "left";
			}
			checkToTurn = true;
				}
	}

}
