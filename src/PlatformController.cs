using UnityEngine;

public class PlatformController : MonoBehaviour {
	public Camera touchCamera;
	public TouchSpriteController touchSprite;

	// Update is called once per frame
	void Update() {
		// Hands the pointer to the touch marker each frame.
		touchSprite.Touch(Input.GetMouseButton(0), Input.GetMouseButtonDown(0), Input.mousePosition);
	}
}
