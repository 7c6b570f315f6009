/*
 * On Tap, marks itself tapped and sets the Animator integer "state" to 1; the Animator is cached
 * at Start.
 */
using UnityEngine;

public class TapSpecialize : MonoBehaviour {
	public int target;
	public int number;

	bool tapEnabled = false;
	Animator animator;

	// Use this for initialization
	void Start() {
		animator = GetComponent<Animator>();
	}

	// 登録した自分に対して呼ばれるトリガー
	void Tap() {
		tapEnabled = true;
		// The Animator comes from Start, so Tap must not run before Start has.
		animator.SetInteger("state", 1);
	}
}
