/*
 * Turns the eyes object on when the component starts; a SpecializerController must sit beside it.
 */
using UnityEngine;

[RequireComponent(typeof(SpecializerController))]
public class ShowTyrannosaurusEyes : MonoBehaviour {
	public int probability;

	public GameObject eyes;

	// Use this for initialization
	void Start() {
		eyes.SetActive(true);
	}
}
