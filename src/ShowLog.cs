/*
 * Runs a timed log animation after each Tap. Start disables the component, and Tap enables it and
 * restores the log's start pose. LateUpdate then runs four countdowns together from the Tap: stage
 * 0 shows the objects and aims the log at the target, stage 1 moves the log under gravity, stage 2
 * sets the effect and animator, and stage 3 hides everything and re-arms the countdowns.
 */
using UnityEngine;

public class ShowLog : TapSpecialize {
	bool tapEnabled_ = false;

	public GameObject body;
	public GameObject log;
	public GameObject effect;
	public Transform targetTransform;
	public float gravity;

	public float delay0;
	public float delay1;
	public float delay2;
	public float delay3;

	/// <summary>
	/// Signed speed along the log's forward axis, rebuilt from 0 on each Tap.
	/// </summary>
	float speed = 0.0f;
	Quaternion rotation;
	Vector3 position;
	/// <summary>
	/// Makes Show(true) run only once per run, while stage 0 repeats every frame.
	/// </summary>
	bool logActive = false;

	// 内部ワーク
	float delayWork0;
	float delayWork1;
	float delayWork2;
	float delayWork3;

	// Use this for initialization
	void Start() {
		// Unity does not call LateUpdate on a disabled component, so every countdown waits until
		// Tap.
		enabled = false;
		delayWork0 = delay0;
		delayWork1 = delay1;
		delayWork2 = delay2;
		delayWork3 = delay3;
		// The log's start rotation and position, restored on every Tap so each run starts from the
		// same pose.
		rotation = log.transform.rotation;
		position = log.transform.localPosition;
	}

	// 登録した自分に対して呼ばれるトリガー
	void Tap() {
		// Resets fall speed, rotation and position so a repeated Tap does not inherit the previous run.
		enabled = true;
		speed = 0.0f;
		log.transform.rotation = rotation;
		log.transform.localPosition = position;
	}

	void Show(bool show) {
		body.SetActive(show);
		log.SetActive(show);
		effect.SetActive(show);
	}

	// Update is called once per frame
	void LateUpdate() {
		// The Animator must sit on this object; it receives the "state" values 1 and 2.
		var animator = GetComponent<Animator>();

		// Timer settings
		bool wk = delayWork0 <= 0.0f;
		if (wk) {
			if (enabled == true) {
				if (logActive == false) {
					Show(true);
				}
				var direction = targetTransform.position - log.transform.position;
				// This runs every frame after stage 0, so the log keeps facing the target while it
				// moves.
				log.transform.rotation = Quaternion.LookRotation(direction);
				delayWork0 = 0.0f;
				logActive = true;
			}
		} else {
			delayWork0 -= Time.deltaTime;
		}

		wk = delayWork0 <= 0.0f && delayWork1 <= 0.0f;
		if (wk) {
			if (enabled == true) {
				// With a positive gravity the speed turns negative, and after 1 second at 9.8 it
				// is -9.8, so the log speeds up backward along its forward axis.
				speed -= gravity * Time.deltaTime;
				log.transform.position += log.transform.forward * speed * Time.deltaTime;
				delayWork1 = 0.0f;
				animator.SetInteger("state", 1);
			}
		} else {
			delayWork1 -= Time.deltaTime;
		}

		wk = delayWork0 <= 0.0f && delayWork1 <= 0.0f && delayWork2 <= 0.0f;
		if (wk) {
			if (enabled == true) {
				effect.transform.rotation = log.transform.rotation;
				delayWork2 = 0.0f;
				// animator.speed is set back to 1 here, and the "state" value goes from 1 to 2.
				animator.speed = 1.0f;
				animator.SetInteger("state", 2);
			}
		} else {
			delayWork2 -= Time.deltaTime;
		}

		// The last stage restores all four countdowns and clears logActive, so the next Tap
		// replays the whole sequence.
		wk = delayWork0 <= 0.0f && delayWork1 <= 0.0f && delayWork2 <= 0.0f && delayWork3 <= 0.0f;
		if (wk) {
			if (enabled == true) {
				Show(false);
				delayWork3 = 0.0f;
				enabled = false;
				delayWork0 = delay0;
				delayWork1 = delay1;
				delayWork2 = delay2;
				delayWork3 = delay3;
				logActive = false;
			}
		} else {
			delayWork3 -= Time.deltaTime;
		}
	}
}
