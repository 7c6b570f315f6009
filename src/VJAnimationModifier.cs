/*
 * If go has a legacy Animation component, jumps its default clip's state to
 * mHighlightedNormalized; objects without one are left as they are.
 */
using UnityEngine;

[AddComponentMenu("VJKit/Modifiers/Animation")]
public class VJAnimationModifier : VJBaseModifier {
	public override void VJPerformAction(GameObject go,float value) {
		var animationComponent = go.GetComponent<Animation>();
		if (animationComponent != null) {
			// The state is looked up by the default clip's name, so the component needs a clip
			// assigned.
			animationComponent[animationComponent.clip.name].normalizedTime = mHighlightedNormalized;
		}
	}
}
