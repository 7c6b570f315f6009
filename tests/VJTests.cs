/*
 * Exercises the VJ modifier components by calling VJPerformAction and their other methods
 * directly, then reading back legacy animation time, animator parameters and GameObject
 * properties. Each test builds its objects with Make and activates them before the calls. The
 * dance condition tests follow the order the modifier needs: Prepare registers dancers,
 * ResetCondition and SetCondition write their animators, and Release drops them. The value passed
 * to VJPerformAction acts as a level compared against each modifier's settings.
 */
using UnityEngine;
using Xunit;

public class VJTests : SceneTest {
	[Fact]
	public void AnimationModifiersScrubTheClip() {
		var go = Make("go", null, typeof(Animation), typeof(VJAnimationModifier), typeof(VJAnimatorModifier));
		var animation = go.GetComponent<Animation>();
		animation.clip = new AnimationClip { name = "swing" };
		go.SetActive(true);

		// Both modifiers scrub the same legacy Animation clip, each to its own highlighted
		// normalized time.
		go.GetComponent<VJAnimationModifier>().mHighlightedNormalized = 0.25f;
		go.GetComponent<VJAnimationModifier>().VJPerformAction(go, 1.0f);
		Assert.Equal(0.25f, animation["swing"].normalizedTime);
		go.GetComponent<VJAnimatorModifier>().mHighlightedNormalized = 0.75f;
		go.GetComponent<VJAnimatorModifier>().VJPerformAction(go, 1.0f);
		Assert.Equal(0.75f, animation["swing"].normalizedTime);
	}

	[Fact]
	public void DanceBaseModifierSetsItsOwnAnimatorsSpeed() {
		var go = Make("go", null, typeof(Animator), typeof(VJDanceBaseModifier));
		var other = Make("other", null, typeof(Animator));
		go.SetActive(true);

		// The target argument is ignored for speed: only the modifier's own Animator gets 0.7, and
		// other keeps the default 0.
		go.GetComponent<VJDanceBaseModifier>().VJPerformAction(other, 0.7f);
		Assert.Equal(0.7f, go.GetComponent<Animator>().GetFloat("speed"));
		Assert.Equal(0.0f, other.GetComponent<Animator>().GetFloat("speed"));
	}

	[Fact]
	public void DanceConditionsReachThePreparedDancers() {
		var go = Make("go", null, typeof(VJDanceConditionModifier));
		var modifier = go.GetComponent<VJDanceConditionModifier>();
		modifier.defaultDanceCondition = new DanceCondition { danceType = 4, bpmType = 2, loopCountWork = 1 };
		var dancers = new[] { Make("dancer0", null, typeof(Animator)), Make("dancer1", null, typeof(Animator)) };
		go.SetActive(true);
		var animators = System.Array.ConvertAll(dancers, a => a.GetComponent<Animator>());

		// ResetCondition copies danceType into danceSelect and bpmType into bpmSelect on every
		// prepared dancer.
		modifier.Prepare(dancers);
		modifier.ResetCondition();
		Assert.All(animators, a => Assert.Equal((4, 2), (a.GetInteger("danceSelect"), a.GetInteger("bpmSelect"))));

		Assert.All(animators, a => a.SetBool("isRandomStart", true));
		// SetCondition clears isRandomStart on all prepared dancers; VJPerformAction then clears
		// it on the dancer passed in.
		modifier.SetCondition();
		Assert.All(animators, a => Assert.False(a.GetBool("isRandomStart")));
		animators[1].SetBool("isRandomStart", true);
		modifier.VJPerformAction(dancers[1], 1.0f);
		Assert.False(animators[1].GetBool("isRandomStart"));

		// After Release the prepared dancers are gone, so a further ResetCondition throws
		// NullReferenceException.
		modifier.Release(dancers);
		Assert.Throws<System.NullReferenceException>(() => modifier.ResetCondition());
	}

	[Fact]
	public void DanceConditionTurnsRandomWhenItsLoopsRunOut() {
		var go = Make("go", null, typeof(VJDanceConditionModifier));
		var modifier = go.GetComponent<VJDanceConditionModifier>();
		var first = new DanceCondition { danceType = 4, bpmType = 2, loopCountWork = 2 };
		(modifier.defaultDanceCondition, modifier.peaks, modifier.currentPeaks) = (first, 0.5f, 1.0f);
		var dancer = Make("dancer", null, typeof(Animator));
		go.SetActive(true);
		// With currentPeaks 1.0 above peaks 0.5, the first ResetCondition keeps the default
		// condition and lowers loopCountWork from 2 to 1.
		modifier.Prepare(new[] { dancer });

		modifier.ResetCondition();
		Assert.Same(first, modifier.condition);
		Assert.Equal(1, first.loopCountWork);
		// currentPeaks is set again so the second call sees the same levels; the loops are now
		// spent and a new condition appears, with danceType from 0 to 5, at least one loop, and
		// its type written to danceSelect.
		modifier.currentPeaks = 1.0f;
		modifier.ResetCondition();
		Assert.NotSame(first, modifier.condition);
		Assert.InRange(modifier.condition.danceType, 0, 5);
		Assert.True(modifier.condition.loopCountWork >= 1);
		Assert.Equal(modifier.condition.danceType, dancer.GetComponent<Animator>().GetInteger("danceSelect"));
	}

	[Fact]
	public void GameObjectModifierSetsActiveTagAndLayer() {
		var go = Make("go", null);
		var active = go.AddComponent<VJGameObjectModifier>();
		// The standard value is a strict threshold: 0.6 activates the target, while exactly 0.5
		// deactivates it.
		active.standardValue = 0.5f;
		var tag = go.AddComponent<VJGameObjectModifier>();
		(tag.propertyToModify, tag.mNormalName, tag.mHighlightedName) = (GameObjectPropertyType.tag, "Untagged", "Player");
		var layer = go.AddComponent<VJGameObjectModifier>();
		(layer.propertyToModify, layer.mNormalID, layer.mHighlightedID) = (GameObjectPropertyType.layer, 3, 8);
		var target = Make("target", null);

		active.VJPerformAction(target, 0.6f);
		Assert.True(target.activeSelf);
		active.VJPerformAction(target, 0.5f);
		Assert.False(target.activeSelf);

		// Tag and layer switch to the highlighted value at 1.0 and back to the normal value at 0.5
		// or 0.0.
		tag.VJPerformAction(target, 1.0f);
		Assert.Equal("Player", target.tag);
		tag.VJPerformAction(target, 0.5f);
		Assert.Equal("Untagged", target.tag);
		layer.VJPerformAction(target, 1.0f);
		Assert.Equal(8, target.layer);
		layer.VJPerformAction(target, 0.0f);
		Assert.Equal(3, target.layer);
	}

	[Fact]
	public void GravityItemModifierBringsAGravityItem() {
		var go = Make("go", null, typeof(VJGravityItemModifier));
		// Adding only VJGravityItemModifier also puts a VJGravityItem on the object.
		Assert.NotNull(go.GetComponent<VJGravityItem>());
	}
}
