/*
 * Tests for SpecializerController and the size specializers. Adding a specializer is expected to
 * bring a SpecializerController onto the same object, and its delegates send each event to every
 * specializer there. Attached reads the private static attachedReset by reflection to see which
 * controller's OnReset is attached.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class SpecializerTests : SceneTest {
	static object Attached() {
		return typeof(SpecializerController).GetField("attachedReset", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	[Fact]
	public void ControllerChainsEverySpecializerOnItsObject() {
		var dancer = Make("dancer", null, typeof(ChangeSize), typeof(ChangeSizeAlways));
		var changeSize = dancer.GetComponent<ChangeSize>();
		(changeSize.targets, changeSize.probability, changeSize.size) = (new[] { 3 }, 100, 1.5f);
		var always = dancer.GetComponent<ChangeSizeAlways>();
		(always.targets, always.size) = (new[] { 3 }, new[] { 1.0f, 2.0f });
		dancer.SetActive(true);
		var controller = dancer.GetComponent<SpecializerController>();

		// With targets {3} and probability 100, number 3 makes both specializers apply.
		controller.OnSetNumber(3);
		Assert.True(changeSize.isApply && always.isApply);
		controller.OnReset();
		Assert.False(changeSize.isApply || always.isApply);
		controller.OnSetPlacement(3);
		Assert.True(always.isApply);
		controller.OnInitialize(1, 2);
		// The expected 3 matches the ChangeSize factor 1.5 times size[1] = 2.0 of
		// ChangeSizeAlways, where index 1 picks the entry.
		Near(new Vector3(3, 3, 3), dancer.transform.localScale);
		// These two calls have no assertion; they only need to complete without throwing.
		controller.OnSetAssignment(0);
		controller.OnSetAnimation(0);

		Assert.Same(controller.OnReset, Attached());
		// Disabling the attached controller is expected to clear the static slot.
		controller.enabled = false;
		Assert.Null(Attached());
	}

	[Fact]
	public void DetachLeavesAControllerThatAttachedLater() {
		var first = Make("first", null, typeof(ChangeSize));
		var second = Make("second", null, typeof(ChangeSize));
		first.SetActive(true);
		second.SetActive(true);

		// The slot is shared, so detaching first must not clear the reset that second attached
		// after it.
		first.SetActive(false);
		Assert.Same(second.GetComponent<SpecializerController>().OnReset, Attached());
	}

	[Fact]
	public void PlaceholderControllerIsSetAndAttaches() {
		Assert.NotNull(SpecializerControllerEmpty.instance);
		SpecializerControllerEmpty.instance.Attach();
	}

	[Fact]
	public void ChangeSizeAppliesToTargetsByProbabilityAndCompoundsTheScale() {
		var dancer = Make("dancer", null, typeof(ChangeSize));
		var changeSize = dancer.GetComponent<ChangeSize>();
		(changeSize.targets, changeSize.probability, changeSize.size) = (new[] { 2, 4 }, 100, 1.5f);
		dancer.transform.localScale = new Vector3(2, 2, 2);
		dancer.SetActive(true);
		var controller = dancer.GetComponent<SpecializerController>();

		controller.OnSetNumber(4);
		Assert.True(changeSize.isApply);
		controller.OnSetNumber(3);
		Assert.False(changeSize.isApply);
		// Probability 0 is expected to block even a number that is in targets.
		changeSize.probability = 0;
		controller.OnSetNumber(4);
		Assert.False(changeSize.isApply);

		// Each OnInitialize multiplies the current scale by 1.5: 2 → 3 → 4.5.
		controller.OnInitialize(0, 1);
		Near(new Vector3(3, 3, 3), dancer.transform.localScale);
		controller.OnInitialize(0, 1);
		Near(new Vector3(4.5f, 4.5f, 4.5f), dancer.transform.localScale);
	}

	[Fact]
	public void ChangeSizeAlwaysTakesTargetsAndItsOwnSize() {
		var dancer = Make("dancer", null, typeof(ChangeSizeAlways));
		var always = dancer.GetComponent<ChangeSizeAlways>();
		(always.targets, always.size) = (new[] { 1 }, new[] { 1.0f, 2.0f, 0.5f });
		dancer.SetActive(true);
		var controller = dancer.GetComponent<SpecializerController>();

		controller.OnSetNumber(2);
		Assert.False(always.isApply);
		// Placement 1 matches a target even though number 2 did not.
		controller.OnSetPlacement(1);
		Assert.True(always.isApply);
		controller.OnSetNumber(1);
		Assert.True(always.isApply);
		// Index 2 selects size[2] = 0.5, starting from scale 1.
		controller.OnInitialize(2, 3);
		Near(new Vector3(0.5f, 0.5f, 0.5f), dancer.transform.localScale);
	}

	[Fact]
	public void ChangeSizeDebugScalesEveryOtherCallAcrossInstances() {
		// The private static count is shared by all instances and kept between tests, so it is
		// zeroed first. The expected scales 2, 1, 2 mean every other call scales, starting with
		// the first.
		typeof(ChangeSizeDebug).GetField("count", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		var dancers = new GameObject[3];
		for (int i = 0; i < dancers.Length; ++i) {
			dancers[i] = Make("dancer" + i, null, typeof(ChangeSizeDebug));
			dancers[i].GetComponent<ChangeSizeDebug>().size = 2.0f;
			dancers[i].SetActive(true);
			dancers[i].GetComponent<SpecializerController>().OnInitialize(i, 3);
		}

		Assert.Equal(new[] { 2.0f, 1.0f, 2.0f }, System.Array.ConvertAll(dancers, a => a.transform.localScale.x));
	}
}
