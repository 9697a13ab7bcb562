using UnityEngine;

/// <summary>
/// Per-frame player loop of input, friction, jump, clamping and wrap; dies on enemy contact or
/// another type's bullet.
/// </summary>
public class Player : MonoBehaviour {
	public string playerType;
	private Controls playerControls;//need a reference to player controls so we can execute the usual: move, jump, etc functions
	private Physics playerPhysics;
	private Animation animations;
	public GameObject blood;
	public AudioClip dead;

	private bool onGround;
	// Use this for initialization
	void Start () {
		//initialise these so that we can move, jump and shoot
		playerControls = GetComponent<Controls>();
		playerPhysics = GetComponent<Physics>();
		animations = GetComponent<Animation>();
		
		//start the player in the air
		onGround = false;
	}
	
	private void updatePlayerControls()
	{	

		// Friction applies only on ground and only when the stick is not pushed.
		bool accelerating = playerControls.moveControls();
		if(onGround)
		{
			if(!accelerating)
			{
				playerPhysics.applyFriction();
			}
			
			// Jumping is read only while onGround, which clears once velocity turns upward.
			playerControls.jumpControls();
		}
		
		// Speed is capped after all input changes, so accel and the jump impulse never exceed
		// maxVelX or maxVelY.
		playerPhysics.updateVelocity();
		playerControls.shootControls(playerType);
	}
	
	private void updatePlayerAnimation()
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
	
	// Update is called once per frame
	void Update () {
		updatePlayerControls();
		updatePlayerAnimation();	
		
		//we also need to do some code to ensure the player is within the bounds of the play screen (it shoudnt really go past any 
		//of the edges besides the top one)
		
		float xPos = transform.position.x;
		float yPos = transform.position.y;
		float xVel = transform.rigidbody2D.velocity.x;
		float yVel = transform.rigidbody2D.velocity.y;//basically it needs to remain in it's current velocity
		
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
			// Undoes the trigger set at jump start once falling, so the player lands on the block
			// it rose through.
			collider2D.isTrigger = false;
		}
		
		// Falling below -8.1 wraps the player to y 6 instead of killing it.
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
			// Only contacts below the player's centre count as ground, so touching a block's side
			// does not allow jumping.
			if(coll.contacts[0].point.y < transform.position.y)//if object is horizontal to the player
			{
				onGround = true;//if the object is below the player's y coordinate then horizontal collision so we are on ground
				collider2D.isTrigger = false; // this is so that we can jump off any further blocks of different heights underneth of the others
			}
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
		
		// Touching any enemy kills the player outright.
		if (coll.transform.tag == "enemy") {
			die();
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
	}
	
	/// <summary>
	/// Own-type bullets are ignored, which also keeps the player's own shots, spawned at its
	/// centre, from killing it.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		//other is another collider, such as a bullet


		if (other.tag == "Bullet" && other.name != playerType) {
			AudioSource.PlayClipAtPoint (dead, transform.position);
			die();
				}
	}

	void die() {
		Destroy (this.gameObject);	
	}
}
