using UnityEngine;

/// <summary>
/// 尻尾を揺らすコンポーネント
/// </summary>
public class TailManager2 : MonoBehaviour {
	public TailBone2[] tailBones;

	// これにチェックすると演出をしない
	public bool ignorePass = false;

	//******************************
	// members
	//******************************

	Animator animator;
	Appearance appearance;

	//******************************
	// method
	//******************************

	// Use this for initialization
	void Start() {
		animator = GetComponent<Animator>();
		appearance = GetComponent<Appearance>();
		// Called here as well, so the first frame runs UpdateTail twice.
		LateUpdate();
	}

	// Update is called once per frame
	void LateUpdate() {
		// While layer 0 plays dance05_0 or dance00_0, bones keep their stored rotation instead of
		// reading the animated one.
		var isPass = animator.GetCurrentAnimatorStateInfo(0).IsName("dance05_0") ||
					 animator.GetCurrentAnimatorStateInfo(0).IsName("dance00_0");

		// DEBUG:強制的にパスをかける
		if (ignorePass == true) {
			isPass = true;
		}

		System.Array.ForEach(tailBones, a => {
			a.UpdateTail(isPass);
		});
	}
}
