using UnityEngine;

public class BackgroundScrolling : MonoBehaviour {

	public float scrollSpeed;
	private Vector2 savedOffset;

	// Use this for initialization
	void Start () {
		savedOffset = renderer.sharedMaterial.GetTextureOffset("_MainTex");
	}
	
	// Update is called once per frame
	void Update () {
		// Wraps the horizontal offset into 0..1, e.g. 7.5 s at speed 0.2 gives 1.5, which becomes
		// 0.5.
		float x = Mathf.Repeat(Time.time * scrollSpeed, 1);
		Vector2 offset = new Vector2(x, savedOffset.y);
		renderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
	}
}
