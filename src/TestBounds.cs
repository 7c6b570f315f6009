using UnityEngine;

public class TestBounds : MonoBehaviour {
	public Bounds boundsA;
	public Bounds boundsB;

	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {
		// Looks both objects up every frame; if either name is missing, GetComponent on null
		// throws.
		var rendererA = GameObject.Find("Bounds A 0").GetComponent<Renderer>();
		var rendererB = GameObject.Find("Bounds B 0").GetComponent<Renderer>();
		this.boundsA = rendererA.bounds;
		this.boundsB = rendererB.bounds;
	}
}
