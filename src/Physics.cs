/*
 * Helpers that read a rigidbody's velocity, change only its x or clamp both axes, then write it
 * back; callers choose when each runs.
 */
using UnityEngine;

public class Physics : MonoBehaviour {
	public float maxVelX;
	public float maxVelY;
	public float friction;
	private float xVel;
	private float yVel;
	// Use this for initialization
	void Start () {
	
	}
	
	public void applyFriction()
	{
		//apply velocity changes - linear braking
		xVel = transform.rigidbody2D.velocity.x;
		yVel = transform.rigidbody2D.velocity.y;
		
		// Friction moves x toward zero and stops there, e.g. -0.2 with friction 0.5 becomes 0
		// rather than 0.3.
		if(xVel < 0)
		{
			xVel = xVel + friction;
			if(xVel > 0)
			{
				xVel = 0;
			}
		}
		else if(xVel > 0)
		{
			xVel = xVel - friction;
			if(xVel < 0)
			{
				xVel = 0;
			}
		}
		
		transform.rigidbody2D.velocity = new Vector2(xVel,yVel);
	}
	
	public void updateVelocity()
	{
		xVel = transform.rigidbody2D.velocity.x;
		yVel = transform.rigidbody2D.velocity.y;
		
		// Clamping keeps each axis within plus or minus its maximum while keeping its sign.
		if(xVel > maxVelX)
		{
			xVel = maxVelX;
		}else if(xVel < -maxVelX)
		{
			xVel = -maxVelX;
		}
		
		if(yVel > maxVelY)
		{
			yVel = maxVelY;
		}else if(yVel < -maxVelY)
		{
			yVel = -maxVelY;
		}
		
		transform.rigidbody2D.velocity = new Vector2(xVel,yVel);
	}
}
