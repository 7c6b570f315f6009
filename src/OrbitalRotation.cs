/*
 * Spins the object in place around the world up axis at angularVelocity degrees per second, except
 * while the Animator integer "state" is 4.
 */
using UnityEngine;

[AddComponentMenu("VJKit/Utilities/Rotate Around")]
public class OrbitalRotation : MonoBehaviour {
	public float angularVelocity = 90.0f;
	
	// Update is called once per frame
	void Update() {
		// The Animator is looked up every frame and must sit on this same object.
		var animator = gameObject.GetComponent<Animator>();
		if (animator.GetInteger("state") != 4) {
			transform.RotateAround(transform.position, Vector3.up, angularVelocity * Time.deltaTime);
		}
	}
}
