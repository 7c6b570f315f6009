/*
 * A contract for code that prepares a given array of dancer objects and later releases them.
 */
using UnityEngine;

public interface IPrepare {
	void Prepare(GameObject[] dancers);
	void Release(GameObject[] dancers);
}
