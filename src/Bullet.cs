/*
 * Moves a spawned projectile horizontally by speed each frame, drawing the sprite chosen by
 * bulletType at the given scale; fireBullet sets these values after the projectile is spawned.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	public int playerNumber;
	public int bulletType;
	public Sprite[] bulletImages = new Sprite[10];
	public SpriteRenderer renderer;

	public float speed;
	public Vector2 scale;

	private float time;

	// Use this for initialization
	void Start () {
		time = Time.time;
		renderer = transform.GetComponent<SpriteRenderer> ();
	}


	public void fireBullet(int newBulletType,float newSpeed, Vector2 newScale, int playerNumber)
	{
		bulletType = newBulletType;
		speed = newSpeed;
		scale = newScale;
	}
	
	// Update is called once per frame
	void Update()
	{
		float x = transform.position.x;
		float y = transform.position.y;

		x += speed * Time.deltaTime;

		transform.localScale = scale;
		// bulletType indexes bulletImages, so it must stay below the array length.
		renderer.sprite = bulletImages[bulletType];
		transform.position = new Vector2 (x, y);
	}
}
