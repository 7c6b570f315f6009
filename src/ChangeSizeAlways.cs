/*
 * Sets isApply when the number or the placement it is given appears in targets, and whichever of
 * those two calls comes last decides the flag. OnInitialize scales the object evenly by the size
 * entry for the given index.
 */
using UnityEngine;

[RequireComponent(typeof(SpecializerController))]
public partial class ChangeSizeAlways : MonoBehaviour, ISpecializer,
ISpecializerInitialize, ISpecializerSetNumber, ISpecializerSetPlacement {
	public int[] targets;
	public float[] size;

	[HideInInspector]
	public bool isApply = false;

	public void OnReset() {
		isApply = false;
	}

	public void OnSetNumber(int number) {
		isApply = System.Array.IndexOf(targets, number) >= 0;
	}

	public void OnSetPlacement(int placement) {
		isApply = System.Array.IndexOf(targets, placement) >= 0;
	}

	public void OnInitialize(int index, int max) {
		var scale = transform.localScale;
		// index picks the factor: with size {1, 1.5}, index 1 scales by 1.5, and an index past the
		// array's end throws IndexOutOfRangeException.
		scale.x *= size[index];
		scale.y *= size[index];
		scale.z *= size[index];
		transform.localScale = scale;
	}
}
