/*
 * Watches the Animator bool isPlay in LateUpdate. When it turns true, the body renderer is shown
 * and the Appearance data is applied. When it turns false, the renderer is hidden. A running timer
 * also sets each ShowEvent's trigger once the event's delay has passed.
 */
using UnityEngine;
using System.Linq;

public class ShowController : MonoBehaviour
{
	public ShowEvent[] showEvents;

	//******************************
	// members
	//******************************

	Renderer body;
	Appearance appearance;
	Animator animator;
	public float timer = 0.0f;
	bool lastIsPlay = false;

	//******************************
	// method
	//******************************

	void Start() {
		// The body renderer is found by hierarchy path once, at Start, so that object must exist
		// by then.
		body = GameObject.Find("Kumatyan/body").GetComponent<Renderer>();
		appearance = GetComponent<Appearance>();
		animator = GetComponent<Animator>();
	}

	// Update is called once per frame
	void LateUpdate() {
		// Show Kumatyan
		if (lastIsPlay == false && animator.GetBool("isPlay")) {
			body.enabled = true;
			appearance.SetData();
		}

		// Hide Kumatyan
		if (lastIsPlay && animator.GetBool("isPlay") == false) {
			body.enabled = false;
		}

		// Stored after both checks so that each change of isPlay fires its branch only once.
		lastIsPlay = animator.GetBool("isPlay");

		timer += Time.deltaTime;
		// Sorting by delay changes only the order of the assignments, because each element's
		// trigger depends on its own delay alone.
		var wk = showEvents.OrderBy(a => a.delay).ToArray();
		System.Array.ForEach(wk, element => {
			// timer only grows in this class, so a trigger stays true once its delay is reached:
			// delay 2 becomes true from the frame timer reaches 2.
			element.trigger = element.delay <= timer;
		});
	}
}
