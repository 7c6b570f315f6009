/*
 * A component that holds only a public danceSpeed value for other scripts to read.
 */
using UnityEngine;

public class DanceBase : MonoBehaviour {
	public float danceSpeed;
}
