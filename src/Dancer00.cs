/*
 * A component that holds a Transform in original and a MonoBehaviour in handle, and returns the
 * latter from GetHandle.
 */
using UnityEngine;

public class Dancer00 : MonoBehaviour {
	public Transform original;
	public MonoBehaviour handle;

	public MonoBehaviour GetHandle() {
		return handle;
	}
}
