using UnityEngine;

/// <summary>
/// Reads per-player joystick input by building axis and button names from playerNumber, and spawns
/// bullets; both Player and Enemy_AI drive it.
/// </summary>
public class Controls : MonoBehaviour {
	
	public GameObject bullet;//for the bullet object
	
	private string playerNumberChar;
	public int playerNumber;
	public Animation animations;
	
	private float accel;
	private float bulletSpeed;
	public AudioClip jump;
	// Use this for initialization
	void Start () {
		animations = GetComponent<Animation>();
		// Cached as a string because every input name is concatenated from it, e.g. player 2 reads
		// "Left Analog 2 X".
		playerNumberChar = playerNumber.ToString ();
		accel = 0.3f;
		bulletSpeed = 10;
	}
	
	/// <summary>
	/// Adds accel 0.3 per call in the pushed direction and returns true while the stick is past
	/// 0.6; the caller applies friction only when this returns false.
	/// </summary>
	public bool moveControls()
	{
		bool accelerating = true;
		
		float xVel = transform.rigidbody2D.velocity.x; //so you can change the xVelocity temporarily, we want to apply acceleration
		float yVel = transform.rigidbody2D.velocity.y;//basically it needs to remain in it's current velocity
		
		float movThreshold = 0.6f; //how far does joystick need to be pushed to register to accelerate or not
		if (Input.GetAxis ("Left Analog " + playerNumberChar + " X") < -movThreshold) 
		{
			animations.direction = "left";
			xVel -= accel;
		} 
		else if (Input.GetAxis ("Left Analog " + playerNumberChar + " X") > movThreshold) 
		{
			animations.direction = "right";
			xVel += accel;
		}else
		{
			accelerating = false;
		}
		
		transform.rigidbody2D.velocity = new Vector2(xVel,yVel);//finally sets the player's velocity
		return accelerating;
	}
	
	/// <summary>
	/// A fresh button 0 press adds 40 to vertical velocity and makes the collider a trigger so the
	/// jump passes up through blocks; it turns solid again once falling (see Player.Update).
	/// Returns false when a jump started.
	/// </summary>
	public bool jumpControls()
	{
		bool retValue = true;
		float xVel = transform.rigidbody2D.velocity.x; //so you can change the xVelocity temporarily, we want to apply acceleration
		float yVel = transform.rigidbody2D.velocity.y;//basically it needs to remain in it's current velocity
		
		if (Input.GetKeyDown("joystick " + playerNumberChar + " button 0")) 
		{
			audio.PlayOneShot(jump);
			yVel = yVel + 40;//initial jump velocity, gravity will decrease it as it falls back down
			animations.startJumpAnimation();
			collider2D.isTrigger = true;
			retValue =  false;
		}
		
		transform.rigidbody2D.velocity = new Vector2(xVel,yVel);
		return retValue;
	}

	/// <summary>
	/// All shoot methods share this shape: speed and sprite scale flip together with facing, so a
	/// left shot both moves left and is mirrored.
	/// </summary>
	public void shootFire(string playerType)
	{
		int bulletType = 0;
		float bulletVelocity;
		Vector2 bulletScale;
		if(animations.direction == "left")
		{
			bulletVelocity = -bulletSpeed;
			bulletScale = new Vector2(-0.3f,0.3f);
		}else
		{
			bulletVelocity = bulletSpeed;
			bulletScale = new Vector2(0.3f,0.3f);
		}
	  
		Vector2 playerPosition = new Vector2(transform.position.x,transform.position.y);
		GameObject bulletGO = (GameObject)Instantiate(bullet, playerPosition, Quaternion.identity); 
		Bullet bulletScript = bulletGO.GetComponent<Bullet>();
		bulletScript.fireBullet(bulletType,bulletVelocity,bulletScale,playerNumber);
		// The bullet is named after the shooter's type; Player and Enemy_AI ignore bullets whose
		// name equals their own playerType.
		bulletGO.name = playerType;
		
		Destroy (bulletGO, 0.7f); //destroys the bullet after a short period, some bullets don't hit things and destory themselves so this will also help with bugs!
		animations.startAttackAnimation();
	}
	
	
	public void shootWater(string playerType)
	{
		int bulletType = 1;
		float bulletVelocity;
		Vector2 bulletScale;
		if(animations.direction == "left")
		{
			bulletVelocity = -bulletSpeed;
			bulletScale = new Vector2(-0.15f,0.15f);
		}else
		{
			bulletVelocity = bulletSpeed;
			bulletScale = new Vector2(0.15f,0.15f);
		}
		
		Vector2 playerPosition = new Vector2(transform.position.x,transform.position.y);
		GameObject bulletGO = (GameObject)Instantiate(bullet, playerPosition, Quaternion.identity); 
		Bullet bulletScript = bulletGO.GetComponent<Bullet>();
		bulletScript.fireBullet(bulletType,bulletVelocity,bulletScale,playerNumber);
		bulletGO.name = playerType;
		Destroy (bulletGO, 0.7f); //destroys the bullet after a short period, some bullets don't hit things and destory themselves so this will also help with bugs!
	}
	
	
	public void shootEarth(string playerType)
	{
		int bulletType = 2;
		float bulletVelocity;
		Vector2 bulletScale;
		if(animations.direction == "left")
		{
			bulletVelocity = -bulletSpeed;
			bulletScale = new Vector2(-0.2f,0.2f);
		}else
		{
			bulletVelocity = bulletSpeed;
			bulletScale = new Vector2(0.2f,0.2f);
		}
		
		Vector2 playerPosition = new Vector2(transform.position.x,transform.position.y);
		GameObject bulletGO = (GameObject)Instantiate(bullet, playerPosition, Quaternion.identity); 
		Bullet bulletScript = bulletGO.GetComponent<Bullet>();
		bulletScript.fireBullet(bulletType,bulletVelocity,bulletScale,playerNumber);
		bulletGO.name = playerType;
		Destroy (bulletGO, 0.7f); //destroys the bullet after a short period, some bullets don't hit things and destory themselves so this will also help with bugs!
	}

	/// <summary>
	/// Used by Enemy_AI for wizzards, which pass transform.name as the type, so their bullets are
	/// named "wizzard".
	/// </summary>
	public void shootRedSparkle(string playerType)
	{
		int bulletType = 5;
		float bulletVelocity;
		Vector2 bulletScale;
		if(animations.direction == "left")
		{
			bulletVelocity = -bulletSpeed;
			bulletScale = new Vector2(-0.2f,0.2f);
		}else
		{
			bulletVelocity = bulletSpeed;
			bulletScale = new Vector2(0.2f,0.2f);
		}
		
		Vector2 playerPosition = new Vector2(transform.position.x,transform.position.y);
		GameObject bulletGO = (GameObject)Instantiate(bullet, playerPosition, Quaternion.identity); 
		Bullet bulletScript = bulletGO.GetComponent<Bullet>();
		bulletScript.fireBullet(bulletType,bulletVelocity,bulletScale,playerNumber);
		bulletGO.name = playerType;
		Destroy (bulletGO, 0.7f); //destroys the bullet after a short period, some bullets don't hit things and destory themselves so this will also help with bugs!
	}

	/// <summary>
	/// Used by Enemy_AI for non-wizzard shooters, naming bullets after the enemy's object name.
	/// </summary>
	public void shootBone(string playerType)
	{
		int bulletType = 4;
		float bulletVelocity;
		Vector2 bulletScale;
		if(animations.direction == "left")
		{
			bulletVelocity = -bulletSpeed;
			bulletScale = new Vector2(-0.5f,0.5f);
		}else
		{
			bulletVelocity = bulletSpeed;
			bulletScale = new Vector2(0.5f,0.5f);
		}
		
		Vector2 playerPosition = new Vector2(transform.position.x,transform.position.y);
		GameObject bulletGO = (GameObject)Instantiate(bullet, playerPosition, Quaternion.identity); 
		Bullet bulletScript = bulletGO.GetComponent<Bullet>();
		bulletScript.fireBullet(bulletType,bulletVelocity,bulletScale,playerNumber);
		bulletGO.name = playerType;
		Destroy (bulletGO, 0.7f); //destroys the bullet after a short period, some bullets don't hit things and destory themselves so this will also help with bugs!
	}
	
	public void shootWind(string playerType)
	{
		int bulletType = 3;
		float bulletVelocity;
		Vector2 bulletScale;
		float offset;
		if(animations.direction == "left")
		{
			bulletVelocity = -bulletSpeed;
			bulletScale = new Vector2(-0.2f,0.2f);
			offset = -5.5f;
			
		}else
		{
			bulletVelocity = bulletSpeed;
			bulletScale = new Vector2(0.2f,0.2f);
			offset = 5.5f;
		}
		
		Vector2 playerPosition = new Vector2(transform.position.x + offset,transform.position.y);
		GameObject bulletGO = (GameObject)Instantiate(bullet, playerPosition, Quaternion.identity); 
		Bullet bulletScript = bulletGO.GetComponent<Bullet>();
		bulletScript.fireBullet(bulletType,bulletVelocity,bulletScale,playerNumber);
		bulletGO.name = playerType;
		Destroy (bulletGO, 0.7f); //destroys the bullet after a short period, some bullets don't hit things and destory themselves so this will also help with bugs!
	}
	
	/// <summary>
	/// Only the four player types fire, but any other playerType still plays the attack animation
	/// on button 1.
	/// </summary>
	public void shootControls(string playerType)
	{
		if (Input.GetKeyDown("joystick " + playerNumberChar + " button 1")) 
		{
			switch(playerType)
			{
				case "fire":
					shootFire(playerType);
					break;
				case "water":
					shootWater(playerType);
					break;
				case "earth":
					shootEarth(playerType);
					break;
				case "wind":
					shootWind(playerType);
					break;
			}
			animations.startAttackAnimation();
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
