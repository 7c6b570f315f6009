/*
 * Sets isApply like ChangeSize, from targets and a percentage roll. OnInitialize scales by size
 * only on the odd-numbered calls of a counter that every instance shares.
 */
using UnityEngine;

[RequireComponent(typeof(SpecializerController))]
public partial class ChangeSizeDebug : MonoBehaviour, ISpecializer,
ISpecializerInitialize, ISpecializerSetNumber {
	/// <summary>
	/// Static, so every ChangeSizeDebug shares it and it is never reset here.
	/// </summary>
	private static int count = 0;
	public int[] targets;
	public int probability;
	public float size;

	[HideInInspector]
	public bool isApply = false;

	public void OnReset() {
		isApply = false;
	}

	public void OnSetNumber(int number) {
		isApply = System.Array.IndexOf(targets, number) >= 0 && Random.Range(0, 100) < probability;
	}

	public void OnInitialize(int index, int max) {
		var scale = transform.localScale;
		++count;
		// Three objects initialized in turn make count 1, 2 and 3, so the first and third are
		// scaled and the second is not.
		if (count % 2 == 1) {
			scale.x *= size;
			scale.y *= size;
			scale.z *= size;
			transform.localScale = scale;
		}
	}
}
