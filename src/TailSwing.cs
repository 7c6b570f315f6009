/*
 * Swings the tail by adding a sine offset to TailBone.localRotation's x component every frame.
 * This happens outside the animator states named "dance05" and "dance00", and only while the
 * appearance parts it looks up have a nonzero itemID. Phase t wraps within 0 to 1, and its speed
 * depends on the phase itself.
 */
using UnityEngine;

/// <summary>
/// 尻尾を揺らすコンポーネント
/// </summary>
[RequireComponent(typeof(TailBone))]
public class TailSwing : MonoBehaviour {
	public float amplitude;
	public float speedMin;
	public float speedMax;

	//******************************
	// members
	//******************************

	TailBone tailBone;
	Animator animator;
	Appearance appearance;
	float t = 0.0f;

	//******************************
	// method
	//******************************

	void Awake() {
		// TailBone is guaranteed by RequireComponent and fetched once in Awake.
		tailBone = GetComponent<TailBone>();
	}

	// Use this for initialization
	void Start() {
		// The Animator and Appearance must sit on this object, or Update fails.
		animator = GetComponent<Animator>();
		appearance = GetComponent<Appearance>();
	}

	// Update is called once per frame
	void Update() {
		var isPass = animator.GetCurrentAnimatorStateInfo(0).IsName("dance05") ||
					 animator.GetCurrentAnimatorStateInfo(0).IsName("dance00") ;

		if (isPass == false) {
		    // The as casts give null if Find returns some other type, and then reading itemID
		    // throws.
		    var appearanceTail = appearance.Find(0x20, 0x2) as AppearanceParts;
		    var appearanceBody = appearance.Find(0x11, 0x3) as AppearanceParts;
		    if (appearanceTail.itemID != 0 || appearanceBody.itemID != 0) {
		        // Speed follows the phase: with speedMin 1, speedMax 3 and t 0.5, speed is 2, so a
		        // 0.02 second frame moves t to 0.54.
		        var speed = Mathf.Lerp(speedMin, speedMax, t);
		        // Mathf.Repeat wraps the phase: 0.99 plus 0.03 becomes 0.02.
		        t = Mathf.Repeat(t + speed * Time.deltaTime, 1.0f);

		        var angular = tailBone.localRotation;
		        // Adds sin(2πt) × amplitude to the raw quaternion x component: t 0.25 adds the
		        // full amplitude, and t 0.75 subtracts it.
		        angular.x += Mathf.Sin(Mathf.Lerp(0.0f, Mathf.PI * 2.0f, t)) * amplitude;
		        tailBone.localRotation = angular;
		    }
		}
	}
}
