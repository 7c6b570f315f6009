/*
 * Solves a tail bone the same way TailBone does, but it starts from the tip at full length along
 * the bone's current world up. After solving, it also converts the tip into the bone's local
 * space. From that it works out four weights of 0 to 100 in size, for positive and negative x and
 * z, and writes them as floats to the Animator found from this object up through its parents.
 */
using UnityEngine;
using System.Linq;

// http://wiki.unity3d.com/index.php?title=DynamicBoneCollider
public partial class TailBone2 : MonoBehaviour {
	public Transform child;
	public float radius;
	public float groundRadius;
	public float stiffness;
	public float drag;
	public TailCollider[] colliders;
	public float ratio = 100.0f;

	/// <summary>
	/// Set in Start from the first Dancer00 under the first child; it stays 0 if none is found.
	/// </summary>
	float length;

	[HideInInspector]
	public Quaternion localRotation;

	Transform original;
	Transform trs;

	void Awake() {
		trs = transform;
		localRotation = transform.localRotation;
	}

	// Use this for initialization
	void Start() {
		foreach (Transform child in trs.GetChild(0)) {
			var dancer = child.GetComponent<Dancer00>();
			if (dancer != null) {
				original = dancer.original;
				this.length = (original.localPosition - transform.localPosition).magnitude;
				break;
			}
		}
	}

	public void UpdateTail(bool isPass) {
		if (isPass == false) {
			// When isPass is true, the stored rest rotation carries over from earlier calls.
			localRotation = transform.localRotation;
		}

		var rotation = localRotation;

		// The starting tip is length along the current world up of the bone, so the chain begins
		// from last frame's solved direction.
		var position = transform.position + transform.rotation * Vector3.up * this.length;

		// 力の影響を与える（重力など）
		position = Vector3.Lerp(position, child.position, drag * 0.5f);

		// 復元力
		position = Vector3.Lerp(position, transform.position + transform.parent.TransformDirection(Magnitude(rotation, this.length)), stiffness * 0.5f);

		// 衝突判定
		var query = from collider in colliders
					where collider != null
					let diff = position - collider.transform.position
					let sqrMagnitude = diff.sqrMagnitude
					where collider.radius * collider.radius >= sqrMagnitude
					select new { collider, sqrMagnitude, diff };

		// Pushes use offsets computed before any push, because the list is built first; each push
		// is followed by a snap back to bone length.
		var queryResult = query.ToList();
		queryResult.ForEach(a => {
			var direction = a.diff;
			position = position + direction.normalized * (a.collider.radius - Mathf.Sqrt(a.sqrMagnitude));
			position = transform.position + (position - transform.position).normalized * this.length;
		});

		// Grows by 0.1% per call and is capped at 0.1.
		this.radius *= 1.001f;
		if (0.1f < this.radius) {
			this.radius = 0.1f;
		}

		// Taken before the bone is turned below, so the tip is measured in the bone's frame from
		// before this update.
		var localPosition = transform.InverseTransformPoint(position);

		// Lerp clamps its t to the range 0 to 1, and x above 0 maps over 0.1 units: x 0.05 gives
		// 50, x 0.1 or more gives 100, and any negative x gives 0.
		var blendShapeWeightX = Mathf.Lerp(0.0f, 100.0f, (Mathf.Max(localPosition.x, 0.0f) - 0.0f) / (0.1f - 0.0f));
		// The negative side yields values from 0 down to -100: x -0.05 gives t 0.5 and a weight of
		// -50, while a positive x gives 0.
		var blendShapeWeightNegtiveX = Mathf.Lerp(0.0f, -100.0f, (Mathf.Min(localPosition.x, 0.0f) - 0.0f) / (-0.1f - 0.0f));
		// Same mapping for z: z 0.02 gives 20.
		var blendShapeWeightZ = Mathf.Lerp(0.0f, 100.0f, (Mathf.Max(localPosition.z, 0.0f) - 0.0f) / (0.1f - 0.0f));
		var blendShapeWeightNegtiveZ = Mathf.Lerp(0.0f, -100.0f, (Mathf.Min(localPosition.z, 0.0f) - 0.0f) / (-0.1f - 0.0f));

		// Searched on every call, starting at this object and going up through its parents.
		var animator = transform.GetComponentInParent<Animator>();
		animator.SetFloat("TailThornsWeightX", blendShapeWeightX);
		animator.SetFloat("TailThornsWeightNegtiveX", blendShapeWeightNegtiveX);
		animator.SetFloat("TailThornsWeightZ", blendShapeWeightZ);
		animator.SetFloat("TailThornsWeightNegtiveZ", blendShapeWeightNegtiveZ);

		transform.localRotation = Quaternion.identity;
		// Turns the bone so its up axis points at the solved tip, after the weights have been read
		// from the old frame.
		transform.rotation = Quaternion.FromToRotation(Vector3.up, position - transform.position);
	}

	// 回転した静止時の先端オフセット
	Vector3 Magnitude(Quaternion rotation, float length) {
		// Rest tip offset: (0, length, 0) turned by the rest rotation.
		return rotation * new Vector3(0.0f, length, 0.0f);
	}

	/// <summary>
	/// Draws a yellow marker of radius 0.002 and puts back the previous Gizmos color.
	/// </summary>
	void OnDrawGizmos() {
		var colors = Gizmos.color;
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, 0.002f);
		Gizmos.color = colors;
	}
}
