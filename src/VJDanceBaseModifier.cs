/*
 * StopDanceParam holds four serializable tuning values, with defaults of amplitude 5, frequency
 * 0.1, iterator 180 and step 2. The modifier caches this object's Animator in Awake and its
 * TapSpecialize in Start. VJPerformAction writes the incoming value into that cached Animator's
 * "speed" float, and does nothing when go is null.
 */
using UnityEngine;

[System.Serializable]
public class StopDanceParam {
	public float amplitude = 0.0f;
	public float frequency = 0.0f;
	public int iterator = 0;
	public float step = 0.0f;

	public StopDanceParam(float amplitude_, float frequency_, int iterator_, float step_) {
		this.amplitude = amplitude_;
		this.frequency = frequency_;
		this.iterator = iterator_;
		this.step = step_;
	}
}

[AddComponentMenu("VJKit/Modifiers/DanceBase")]
public class VJDanceBaseModifier : VJBaseModifier {
	public int timesEveryUpdate = 200;
	public float deceleration = 0.01f;
	public float decelerationLowerLimit = 0.0f;
	/// <summary>
	/// Unity serializes this field, so values set in the Inspector replace these constructor
	/// defaults.
	/// </summary>
	public StopDanceParam stopParam = new StopDanceParam(5.0f, 0.1f, 180, 2.0f);

	float lastSpeed = float.MinValue;
	AnimatorStateInfo lastState;
	Animator animator = null;
	public Quaternion currentRotation = Quaternion.identity;
	float velocity = 1.0f;
	public float gravity;
	TapSpecialize tapSpecialize;
	bool mIsHidden = false;

	/// <summary>
	/// Write-only: it sets mIsHidden, which nothing outside this class can read back.
	/// </summary>
	public bool isHidden {
		set {
			mIsHidden = value;
		}
	}

	public override void Awake() {
		animator = GetComponent<Animator>();
		lastState = new AnimatorStateInfo();
	}

	public override void Start() {
		tapSpecialize = transform.gameObject.GetComponent<TapSpecialize>();
	}

	void LateUpdate() {
		// Returns at once when mInstallGameObject is null.
		if (mInstallGameObject == null) {
			return;
		}

	}

	public override void VJPerformAction(GameObject go,float value) {
		if (go == null) {
			return;
		}

		// The value goes to the Animator cached from this object, not to go's, and passes through
		// unchanged as the "speed" float.
		animator.SetFloat("speed", value);
	}
}
