using UnityEngine;

/// <summary>
/// A TailCollider that draws its radius sphere in green when the object is selected.
/// </summary>
public class TailCollider2 : TailCollider {
	void OnDrawGizmosSelected() {
		var colors = Gizmos.color;
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, radius);
		Gizmos.color = colors;
	}
}
