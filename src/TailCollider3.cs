using UnityEngine;

/// <summary>
/// A TailCollider that draws its radius sphere in blue when the object is selected.
/// </summary>
public class TailCollider3 : TailCollider {
	void OnDrawGizmosSelected() {
		var colors = Gizmos.color;
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, radius);
		Gizmos.color = colors;
	}
}
