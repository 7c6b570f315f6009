/*
 * Works on the legacy Animation component, not an Animator. It sets the default clip's normalized
 * time to mHighlightedNormalized when go has that component.
 */
using UnityEngine;

[AddComponentMenu("VJKit/Modifiers/Animator")]
public class VJAnimatorModifier : VJBaseModifier {
	public override void VJPerformAction(GameObject go,float value) {
		var animationComponent = go.GetComponent<Animation>();
		if (animationComponent != null) {
			// The clip name indexes the AnimationState, so a clip must be assigned.
			animationComponent[animationComponent.clip.name].normalizedTime = mHighlightedNormalized;
		}
	}
}
