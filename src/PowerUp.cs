/*
 * Runs four independent charge cycles, fire, water, earth and wind, each showing its progress as a
 * 25-frame sprite animation on a UI Image. Start launches one refill coroutine per element; each
 * steps its icon through frames 0 to 24 and then marks the power ready and hands off to a flash
 * coroutine. Update watches the a, s, d and f keys and, when the matching power is ready, marks it
 * used. The flash coroutine sees that flag and restarts the refill, so the Ready and Used flags
 * are the only state passed between Update and the coroutines.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PowerUp : MonoBehaviour {

	public Image fireIcon;
	public Image waterIcon;
	public Image earthIcon;
	public Image windIcon;

	/// <summary>
	/// Ready is written by the refill coroutine and cleared by Update; Used is set by Update and
	/// cleared at each refill step.
	/// </summary>
	public bool isFirePowerReady;
	public bool isFirePowerUsed;
	public bool isWaterPowerReady;
	public bool isWaterPowerUsed;
	public bool isEarthPowerReady;
	public bool isEarthPowerUsed;
	public bool isWindPowerReady;
	public bool isWindPowerUsed;

	/// <summary>
	/// Seconds each animation frame stays shown, which sets the charge time.
	/// </summary>
	public float powerUpSpeed = 0.4f;

	/// <summary>
	/// Each array must hold sprites at indices 0 to 24, since the coroutines read every one of
	/// those indices.
	/// </summary>
	public Sprite[] fireSprite = new Sprite[25];
	public Sprite[] waterSprite = new Sprite[25];
	public Sprite[] earthSprite = new Sprite[25];
	public Sprite[] windSprite = new Sprite[25];


	// Use this for initialization
	void Start () {
		fireIcon.sprite = fireSprite [0];
		StartCoroutine (UpdateFireIcon ());

		waterIcon.sprite = waterSprite [0];
		StartCoroutine (UpdateWaterIcon ());

		earthIcon.sprite = earthSprite [0];
		StartCoroutine (UpdateEarthIcon ());

		windIcon.sprite = windSprite [0];
		StartCoroutine (UpdateWindIcon ());
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, but clearing Ready here allows only one
		// use per charge.
		if (Input.GetKey("a") && isFirePowerReady)
		{
		    isFirePowerUsed = true;
		    isFirePowerReady = false;
		}

		if (Input.GetKey("s") && isWaterPowerReady)
		{
		    isWaterPowerUsed = true;
		    isWaterPowerReady = false;
		}

		if (Input.GetKey("d") && isEarthPowerReady)
		{
		    isEarthPowerUsed = true;
		    isEarthPowerReady = false;
		}

		if (Input.GetKey("f") && isWindPowerReady)
		{
		    isWindPowerUsed = true;
		    isWindPowerReady = false;
		}
	}

	IEnumerator UpdateFireIcon() {
		for (int i = 0 ; i <= 24 ; ++i) {
			// Clearing Used on each step keeps a press from an earlier cycle from counting against
			// this one.
			isFirePowerUsed = false;
			fireIcon.sprite = fireSprite [i];

			// With the default 0.4, the 25 waits make one full charge take 10 seconds.
			yield return new WaitForSeconds(powerUpSpeed);

			if (i == 24) { //Power is ready and can now be usable
				Debug.Log("Fire is ready");
				// Ready becomes true only after the wait on the final frame has finished.
				isFirePowerReady = true;
				StopCoroutine (UpdateFireIcon ());
				StartCoroutine (FlashFireIcon ());
			}
			else {
				isFirePowerReady = false;
			}
		}
	}

	IEnumerator UpdateWaterIcon() {
		for (int w = 0 ; w <= 24 ; ++w) {
			isWaterPowerUsed = false;
			waterIcon.sprite = waterSprite [w];
			
			yield return new WaitForSeconds(powerUpSpeed);

			if (w == 24) { //Power is ready and can now be usable
				Debug.Log("Water is ready");
				isWaterPowerReady = true;
				StopCoroutine (UpdateWaterIcon ());
				StartCoroutine (FlashWaterIcon ());
			}
			else {
				isWaterPowerReady = false;
			}
		}
	}

	IEnumerator UpdateEarthIcon() {
		for (int e = 0 ; e <= 24 ; ++e) {
			isEarthPowerUsed = false;
			earthIcon.sprite = earthSprite [e];
			
			yield return new WaitForSeconds(powerUpSpeed);

			if (e == 24) { //Power is ready and can now be usable
				Debug.Log("Earth is ready");
				isEarthPowerReady = true;
				StopCoroutine (UpdateEarthIcon ());
				StartCoroutine (FlashEarthIcon ());
			}
			else {
				isEarthPowerReady = false;
			}
		}
	}

	IEnumerator UpdateWindIcon() {
		for (int n = 0 ; n <= 24 ; ++n) {
			isWindPowerUsed = false;
			windIcon.sprite = windSprite [n];
			
			yield return new WaitForSeconds(powerUpSpeed);

			if (n == 24) { //Power is ready and can now be usable
				Debug.Log("Wind is ready");
				isWindPowerReady = true;
				StopCoroutine (UpdateWindIcon ());
				StartCoroutine (FlashWindIcon ());
			}
			else {
				isWindPowerReady = false;
			}
		}
	}

	IEnumerator FlashFireIcon() {
		// Alternates the first and last frames every 0.1 seconds, so a key press is noticed within
		// about 0.2 seconds.
		while (!isFirePowerUsed) {
			fireIcon.sprite = fireSprite [0];
			yield return new WaitForSeconds(0.1f);
			fireIcon.sprite = fireSprite [24];
			yield return new WaitForSeconds(0.1f);
		}

		if (isFirePowerUsed) {
			StopCoroutine(FlashFireIcon());
			// Starting the refill again clears Used and begins the next charge from frame 0.
			StartCoroutine(UpdateFireIcon());
		}
	}

	IEnumerator FlashWaterIcon() {
		while (!isWaterPowerUsed) {
			waterIcon.sprite = waterSprite [0];
			yield return new WaitForSeconds(0.1f);
			waterIcon.sprite = waterSprite [24];
			yield return new WaitForSeconds(0.1f);
		}
		
		if (isWaterPowerUsed) {
			StopCoroutine(FlashWaterIcon());
			StartCoroutine(UpdateWaterIcon());
		}
	}

	IEnumerator FlashEarthIcon() {
		while (!isEarthPowerUsed) {
			earthIcon.sprite = earthSprite [0];
			yield return new WaitForSeconds(0.1f);
			earthIcon.sprite = earthSprite [24];
			yield return new WaitForSeconds(0.1f);
		}

		if (isEarthPowerUsed) {
			StopCoroutine(FlashEarthIcon());
			StartCoroutine(UpdateEarthIcon());
		}
	}

	IEnumerator FlashWindIcon() {
		while (!isWindPowerUsed) {
			windIcon.sprite = windSprite [0];
			yield return new WaitForSeconds(0.1f);
			windIcon.sprite = windSprite [24];
			yield return new WaitForSeconds(0.1f);
		}
		
		if (isWindPowerUsed) {
			StopCoroutine(FlashWindIcon());
			StartCoroutine(UpdateWindIcon());
		}
	}
}
