/*
 * Ramps each listed blend shape between min and max on its own cycle. t rises at acceleration
 * until it reaches 1, then the index switches to falling at deceleration until t reaches 0, then
 * rises again. When rotationTarget is set, the first index's current weight also turns that
 * transform about its local x axis.
 */
using UnityEngine;

public class TailThornsBlendShape : MonoBehaviour {
	public SkinnedMeshRenderer meshRenderer;
	public float acceleration;
	public float deceleration;
	public float min;
	public float max;
	public float intervalMin;
	public float intervalMax;
	public int[] indices;
	public Transform rotationTarget;
	public float rotationSpeed;

	float[] t;
	float[] timer;
	bool[] isDeceleration;

	// Use this for initialization
	void Start() {
		// The arrays are sized once here, so indices must not change length after Start.
		this.t = new float[indices.Length];
		this.timer = new float[indices.Length];
		this.isDeceleration = new bool[indices.Length];
		for (int i = 0; i < indices.Length; ++i) {
			// Staggered starts keep the shapes out of step: 4 indices begin at t 0, 0.25, 0.5 and
			// 0.75.
			this.t[i] = (float)i / indices.Length;
		}
	}

	// Update is called once per frame
	void Update() {
		for (var i = 0; i < indices.Length; ++i) {
			// A timer of 0 or less means rising; reaching t 1 stores a random interval, which
			// sends the index into the other branch.
			if (timer[i] <= 0.0f) {
				this.t[i] = Mathf.Clamp01(this.t[i] + acceleration * Time.deltaTime);

				var weight = Mathf.Lerp(min, max, t[i]);
				this.meshRenderer.SetBlendShapeWeight(indices[i], weight);

				if (1.0f <= t[i]) {
					this.timer[i] = Random.Range(intervalMin, intervalMax);
					this.isDeceleration[i] = true;
				}
			} else {
				if (this.isDeceleration[i] == true) {
					this.t[i] = Mathf.Clamp01(this.t[i] - deceleration * Time.deltaTime);

					var weight = Mathf.Lerp(min, max, t[i]);
					this.meshRenderer.SetBlendShapeWeight(indices[i], weight);

					// Clearing the timer at t 0 sends the index back into the rising branch on the
					// next frame.
					if (this.t[i] <= 0.0f) {
						timer[i] = 0.0f;
						this.isDeceleration[i] = false;
					}
				} else {
					// Counts down only when an index has a positive timer and is not falling.
					timer[i] -= Time.deltaTime;
				}
			}
		}

		if (rotationTarget != null) {
			var euler = this.rotationTarget.localEulerAngles;
			// Reads indices[0], so indices must not be empty when rotationTarget is set.
			var weight = this.meshRenderer.GetBlendShapeWeight(indices[0]);
			// Weight 50, rotationSpeed 2 and a 0.02 second frame add 2 degrees.
			euler.x += weight * Time.deltaTime * rotationSpeed;
			this.rotationTarget.localEulerAngles = euler;
		}
	}
}
