using UnityEngine;

/// <summary>
/// A sphere of the given radius that tail bones push their tip out of; when the object is selected,
/// it draws that sphere in yellow.
/// </summary>
public class TailCollider : MonoBehaviour {
	public float radius;

	void OnDrawGizmosSelected() {
		var colors = Gizmos.color;
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, radius);
		Gizmos.color = colors;
	}
}
