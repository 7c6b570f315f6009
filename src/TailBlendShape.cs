/*
 * Drives one blend shape from how far the target's local rotation quaternion x component is above
 * ground, scaled by ratio times 100. Below ground the weight is 0.
 */
using UnityEngine;

public class TailBlendShape : MonoBehaviour {
	public Transform target;
	public int index;
	public float ratio;
	public float ground;
	public float interpolation;

	public SkinnedMeshRenderer meshRenderer;

	float weight = 0.0f;

	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {
		// This uses the raw quaternion component, not an angle: x 0.15 with ground 0.1 and ratio 2
		// gives 2 × 5 = 10.
		var wk = target.localRotation.x - this.ground;
		if (0.0f < wk) {
			this.weight = ratio * (wk * 100f);
		} else {
			this.weight = 0.0f;
		}

		meshRenderer.SetBlendShapeWeight(index, this.weight);
	}
}
