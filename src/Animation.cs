using UnityEngine;

/// <summary>
/// Named Animation, so in these scripts it takes precedence over UnityEngine.Animation and
/// GetComponent&lt;Animation&gt;() finds this class.
/// </summary>
public class Animation : MonoBehaviour {

	public Sprite[] idleFrames = new Sprite[8];
	public Sprite[] walkingFrames = new Sprite[8];
	public Sprite[] jumpFrames = new Sprite[8];
	public Sprite[] attackFrames = new Sprite[7];
	
	private int noOfFrame;
	public int framePos;
	private float frameSpeed;
	private float frameTime;
	
	public string animationState;
	public SpriteRenderer renderer;
	public string direction; //left or right
	public float scale;// used to scale the image horizontally to indicate direction
	// Use this for initialization
	void Start () {
		direction = "right";
		renderer = transform.GetComponent<SpriteRenderer> ();
		// Captures the starting x scale as the facing-right size; updateDirection mirrors it each
		// frame.
		scale = transform.localScale.x;
		startIdleAnimation();
	}
	
	public void startIdleAnimation()
	{
		animationState = "idle";
		frameSpeed = 0.05f;
		frameTime = 0;
		framePos = 0;
		noOfFrame = idleFrames.Length;
	}
	
	public void startWalkAnimation()
	{
		animationState = "walk";
		frameSpeed = 0.05f;
		frameTime = 0;
		framePos = 0;
		noOfFrame = walkingFrames.Length;
	}
	
	public void startJumpAnimation()
	{
		animationState = "jump";
		frameSpeed = 0.05f;
		frameTime = 0;
		framePos = 0;
		noOfFrame = jumpFrames.Length;
	}
	
	/// <summary>
	/// Attack plays faster, at 0.02 s per frame against 0.05 s for the rest.
	/// </summary>
	public void startAttackAnimation()
	{
		animationState = "attack";
		frameSpeed = 0.02f;
		frameTime = 0;
		framePos = 0;
		noOfFrame = attackFrames.Length;
	}
	
	public void updateIdleAnimation()
	{
		renderer.sprite = idleFrames[framePos];
	}
	
	public void updateWalkAnimation()
	{
		renderer.sprite = walkingFrames[framePos];
	}
	
	/// <summary>
	/// Jump and attack play once: on the last frame they hand over to walk or idle depending on x
	/// velocity.
	/// </summary>
	public void updateJumpAnimation()
	{
		renderer.sprite = jumpFrames[framePos];
		
		if(framePos == noOfFrame - 1)
		{
			if(transform.rigidbody2D.velocity.x != 0)
			{
				startWalkAnimation();
			}else
			{
				startIdleAnimation();
			}
		}
		
	}
	
	public void updateAttackAnimation()
	{
		renderer.sprite = attackFrames[framePos];
		if(framePos == noOfFrame - 1)
		{
			if(transform.rigidbody2D.velocity.x != 0)
			{
				startWalkAnimation();
			}else
			{
				startIdleAnimation();
			}
		}
	}
	
	private void updateAnimation()
	{
		switch(animationState)
		{
			case "idle":
				updateIdleAnimation();
				break;
			case "walk":
				updateWalkAnimation();
				break;
			case "jump":
				updateJumpAnimation();
				break;
			case "attack":
				updateAttackAnimation();
				break;
		}
		// Frames advance on elapsed time, not once per Update, so at 0.05 s an eight-frame cycle
		// takes about 0.4 s.
		frameTime = Time.time;
		framePos++; //indicates the position we are at in the array of sprites
		if(framePos > noOfFrame - 1) //once we have passed the end of each image array we loop around and start again
		{
			framePos = 0;
		}
	}
	
	private void updateDirection()
	{
		Vector3 localScale = transform.localScale;
		
		if (direction == "left")
		{
			localScale.x = -scale;//so it's mirrored horizontally => we are facing the other direction!
		}else if(direction == "right")
		{
			localScale.x = scale;
		}
		
		transform.localScale = localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time - frameTime > frameSpeed) 
		{
			updateAnimation ();//we should update the animation!
		}
		
		updateDirection();//we also need to check which direction the character should be facing
	}
}
