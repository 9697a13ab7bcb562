using UnityEngine;

public class presstoplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown fires only on the press frame, so holding the button loads once.
		if(Input.GetKeyDown("joystick 1 button 0"))
		{
			Application.LoadLevel("Level1");
		}
	}
}
