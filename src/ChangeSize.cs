/*
 * Sets isApply when OnSetNumber gets a number listed in targets and a percentage roll passes.
 * OnReset clears the flag. OnInitialize scales the object evenly by size and does not read the
 * flag.
 */
using UnityEngine;

[RequireComponent(typeof(SpecializerController))]
public partial class ChangeSize : MonoBehaviour, ISpecializer,
ISpecializerInitialize, ISpecializerSetNumber {
	public int[] targets;
	public int probability;
	public float size;

	[HideInInspector]
	public bool isApply = false;

	public void OnReset() {
		isApply = false;
	}

	public void OnSetNumber(int number) {
		// Random.Range with int bounds returns 0 to 99, so probability works as a percent: 30
		// passes on 30 of the 100 values, 0 never passes, and 100 or more always passes.
		isApply = System.Array.IndexOf(targets, number) >= 0 && Random.Range(0, 100) < probability;
	}

	public void OnInitialize(int index, int max) {
		var scale = transform.localScale;
		// The factor multiplies the current scale, so calls compound: two OnInitialize calls with
		// size 2 give four times the starting scale.
		scale.x *= size;
		scale.y *= size;
		scale.z *= size;
		transform.localScale = scale;
	}
}
