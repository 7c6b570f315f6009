using UnityEngine;
using System.Linq;

/// <summary>
/// 着せ替えパーツ
/// </summary>
public class Appearance : MonoBehaviour {
	public AppearanceParts[] parts;

	public AppearanceParts Find(int category, int part) {
		return parts.FirstOrDefault(a => a.category == category && a.part == part);
	}

	// Shows the item that each part's itemID picks and hides the others.
	public void SetData() {
		System.Array.ForEach(parts, a => {
			for (int i = 0; i < a.items.Length; ++i) {
				a.items[i].SetActive(i == a.itemID);
			}
		});
	}
}
