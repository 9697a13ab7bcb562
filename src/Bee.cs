/*
 * Moves a sprite sideways at a constant speed, reversing it when a raycast finds a Wall within one
 * unit, cycling eight frames in a coroutine and destroying it when a Bullet trigger enters.
 */
using UnityEngine;
using System.Collections;

public class Bee : MonoBehaviour {
	public SpriteRenderer bee;

	public int direction;
	public float speed = 1f;
	public Sprite[] beeSprite = new Sprite[8];


	// Use this for initialization
	void Start () {
		// Integer Range excludes its maximum, so 0 to 49 gives each facing an even chance.
		direction = Random.Range (0, 50);
		if (direction < 25) {
						transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 180f, transform.eulerAngles.z);
	
				} else {
						transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 0f, transform.eulerAngles.z);
				}
		StartCoroutine (UpdateAnimation ());
	}
	
	// Update is called once per frame
	void Update () {
		// Translate uses local space, so the y rotation of 0 or 180 sets the world direction.
		transform.Translate (Vector2.right * -Time.deltaTime * speed);
	}

	void FixedUpdate ()
	{
		RaycastHit2D hit1 = Physics2D.Raycast (transform.position, Vector2.right, 1f);
		RaycastHit2D hit2 = Physics2D.Raycast (transform.position, Vector2.right * -1f, 1f);
		if (hit1.collider != null) {

			Debug.Log(hit1.collider.gameObject.tag);
			if (hit1.collider.gameObject.tag == "Wall") {
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 0f, transform.eulerAngles.z); 
			}

		}

		if (hit2.collider != null) {

			if (hit2.collider.gameObject.tag == "Wall") {
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 180f, transform.eulerAngles.z); 
			}
		}

	}
	private IEnumerator UpdateAnimation()
	{
		int spritePos = 0;
		while (spritePos < 8) 
		{
			bee.sprite = beeSprite[spritePos];
			yield return new WaitForSeconds (0.1f);
			if (spritePos == 7)
			{
				// Setting -1 before the increment wraps 7 back to 0, so the frames repeat forever.
				spritePos = -1;
			}
			spritePos++;
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if ( other.tag == "Bullet") 
		{
			Destroy(this.gameObject);
		}
	}
}
