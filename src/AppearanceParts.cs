/*
 * Serializable entry pairing a category and part with an itemID and the item objects that can be
 * shown for it.
 */
using UnityEngine;

[System.Serializable]
public class AppearanceParts {
	public int category;
	public int part;
	public int itemID;
	public GameObject[] items;
}
