/*
 * Passes a touch on as a Tap message to every behaviour on the same object.
 */
using UnityEngine;

public class TouchGameObject : MonoBehaviour {
	// 登録した自Distributionに対してTriggerを呼ぶ
	public void TouchStart() {
		gameObject.SendMessage("Tap");
	}
}
