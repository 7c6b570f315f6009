/*
 * Places a marker where a ray from the touch camera through the mouse position hits, skipping
 * layer 30, and parents the marker to the object it hit. It colors the shared material red or
 * green, and on a tap it calls TouchStart on the TouchGameObject it finds. Update limits
 * TouchStart to one call until its next run, clears the tap when mouse button 0 is released, turns
 * the marker to follow the camera's heading and passes isTap to the Animator.
 */
using UnityEngine;

public class TouchSpriteController : MonoBehaviour {
	bool isTap;
	/// <summary>
	/// Set to 1 on TouchStart and counted back to 0 by Update, so TouchStart fires at most once
	/// between two runs of Update.
	/// </summary>
	int delay = 0;

	//******************************
	// members
	//******************************

	Animator animator;
	Camera touchCamera;

	//******************************
	// method
	//******************************

	void Awake() {
		this.animator = GetComponent<Animator>();
	}

	void Start() {
		this.touchCamera = GameObject.Find("PlatformController").GetComponent<PlatformController>().touchCamera;
	}

	public void Touch(bool isTouch, bool isTap_, Vector3 position) {
		this.isTap = isTap_;

		// The camera is fetched again on every Touch, so the PlatformController object must be
		// present each time.
		this.touchCamera = GameObject.Find("PlatformController").GetComponent<PlatformController>().touchCamera;

		var ray = this.touchCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
		RaycastHit raycastHit;
		// The mask ~(1 << 30) includes every layer except 30, and the ray reaches as far as the
		// camera's far clip plane.
		if (Physics.Raycast(ray, out raycastHit, touchCamera.farClipPlane, ~(1 << 30))) {
			// Lifts the marker 0.01 units off the surface along the hit normal.
			var offset = raycastHit.normal * 0.01f;
			var trs = transform;
			trs.position = raycastHit.point + offset;
			trs.rotation = raycastHit.transform.rotation;
			// Setting parent keeps the world position and rotation just assigned.
			trs.parent = raycastHit.transform;

			var touchGameObject = raycastHit.collider.GetComponent<TouchGameObject>();
			if (touchGameObject) {
				// Red only when the hit collider itself has TouchGameObject. The material is
				// shared, so the color change shows on every renderer that uses it.
				this.GetComponent<MeshRenderer>().sharedMaterial.color = Color.red;
			} else {
				this.GetComponent<MeshRenderer>().sharedMaterial.color = Color.green;
				if (raycastHit.transform.parent != null) {
					// When the collider has no TouchGameObject, its direct parent is checked, but
					// the color stays green.
					touchGameObject = raycastHit.transform.parent.GetComponent<TouchGameObject>();
				}
			}

			if (touchGameObject) {
				// TouchStart fires only on a tap, on an enabled component, and when delay has
				// counted back to 0.
				if (isTap == true && (touchGameObject.enabled == true && this.delay == 0)) {
					touchGameObject.TouchStart( );
					this.delay = 1;
				}
			}
		} else {
			this.GetComponent<MeshRenderer>().sharedMaterial.color = Color.green;
		}
	}

	void Update() {
		// Counts down once per frame and stops at 0, so a delay of 1 frees TouchStart on the next
		// frame.
		--this.delay;
		if (this.delay < 0) {
			this.delay = 0;
		}

		// A tap lasts only while mouse button 0 is held.
		if (Input.GetMouseButton(0) == false) {
			isTap = false;
		}

		// The camera direction is turned 90 degrees about z, taken into the parent's frame, then flattened to
		// the horizontal.
		var wk = Matrix4x4.Rotate(this.touchCamera.transform.rotation * Quaternion.Euler(0.0f, 0.0f, 90.0f) * Quaternion.Inverse(transform.parent.rotation)) * Vector3.up;
		// Zeroing y leaves only the heading; the turn below is about the up axis alone.
		wk.y = 0.0f;
		// Vector3.Angle returns a value from 0 to 180, and the sign of the cross product's y picks
		// the axis: wk (1,0,0) gives angle 90 and cross.y -1, so the marker turns 90 degrees about
		// Vector3.down.
		var angle = Vector3.Angle(wk, Vector3.forward);
		if (Mathf.Approximately(angle, 0.0f) == true) {
			transform.localRotation = Quaternion.identity;
		} else {
			var cross = Vector3.Cross(wk, Vector3.forward);
			if (0.0f < cross.y) {
				transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
			} else {
				transform.localRotation = Quaternion.AngleAxis(angle, Vector3.down);
			}
		}

		// Sent every frame, so the Animator follows isTap after the release check above.
		animator.SetBool("isTap", isTap);
	}
}
