/*
 * Scene tests for the show components: each test builds objects with Make, activates them,
 * advances time with PlayerLoop.Step and asserts on renderers, animator parameters, active flags
 * and event triggers. Steps add up within a test, so each assertion depends on every earlier Step.
 */
using UnityEngine;
using Xunit;

public class ShowTests : SceneTest {
	[Fact]
	public void ShowControllerShowsAndHidesKumatyanAndTriggersEvents() {
		var kumatyan = Make("Kumatyan", null, typeof(Animator), typeof(Appearance), typeof(ShowController));
		var body = Make("body", kumatyan, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		body.enabled = false;
		var items = new[] { Make("item0", kumatyan), Make("item1", kumatyan) };
		// With itemID 1, the test expects items[1] to be shown and items[0] to be hidden once the
		// show plays.
		kumatyan.GetComponent<Appearance>().parts = new[] { new AppearanceParts { category = 0x20, part = 0x2, itemID = 1, items = items } };
		// The delays are 1.0 s and 0.25 s. After the first 0.5 s step, only the 0.25 s event has
		// fired; the 1.0 s event fires once the second step brings the total to 1.0 s.
		var events = new[] { new ShowEvent { delay = 1.0f }, new ShowEvent { delay = 0.25f } };
		kumatyan.GetComponent<ShowController>().showEvents = events;
		kumatyan.SetActive(true);
		var animator = kumatyan.GetComponent<Animator>();

		PlayerLoop.Step(0.5f);
		Assert.False(body.enabled);
		Assert.True(events[1].trigger);
		Assert.False(events[0].trigger);

		// The body is expected to be visible only while isPlay is true.
		animator.SetBool("isPlay", true);
		PlayerLoop.Step(0.5f);
		Assert.True(body.enabled);
		Assert.True(items[1].activeSelf);
		Assert.False(items[0].activeSelf);
		Assert.True(events[0].trigger);

		animator.SetBool("isPlay", false);
		PlayerLoop.Step(0.5f);
		Assert.False(body.enabled);
	}

	[Fact]
	public void ShowLogRunsItsStagesAfterATapAndReplays() {
		var show = Make("LogShow", null, typeof(Animator), typeof(ShowLog), typeof(TouchGameObject));
		var showLog = show.GetComponent<ShowLog>();
		(showLog.body, showLog.log, showLog.effect) = (Make("body", show), Make("log", show), Make("effect", show));
		showLog.log.transform.localPosition = new Vector3(0, 1, 0);
		showLog.targetTransform = Make("target", show).transform;
		showLog.targetTransform.localPosition = new Vector3(0, 1, 4);
		(showLog.gravity, showLog.delay0, showLog.delay1, showLog.delay2, showLog.delay3) = (-1.0f, 1, 2, 3, 4);
		showLog.log.SetActive(false);
		// Turning the show 90 degrees about y makes its forward +x, so a matching log forward
		// means the log took on the show's turn rather than the default +z.
		show.transform.localRotation = Quaternion.Euler(0, 90, 0);
		show.SetActive(true);
		var animator = show.GetComponent<Animator>();
		// Before any tap, the component is expected to be disabled. Measured from each tap, the
		// log stays hidden at 1 s, appears at 2 s, state is 1 at 3 s and 2 at 4 s, and all is
		// hidden and disabled again at 5 s.
		PlayerLoop.Step(1.0f);
		Assert.False(showLog.enabled);

		for (int run = 0; run < 2; ++run) {
			show.GetComponent<TouchGameObject>().TouchStart();
			PlayerLoop.Step(1.0f);
			Assert.False(showLog.log.activeSelf);
			PlayerLoop.Step(1.0f);
			Assert.True(showLog.log.activeSelf);
			Near(show.transform.forward, showLog.log.transform.forward);
			Near(new Vector3(0, 1, 0), showLog.log.transform.localPosition);
			PlayerLoop.Step(1.0f);
			Assert.Equal(1, animator.GetInteger("state"));
			Assert.True(showLog.log.transform.localPosition.z > 0.5f);
			PlayerLoop.Step(1.0f);
			Assert.Equal(2, animator.GetInteger("state"));
			PlayerLoop.Step(1.0f);
			Assert.False(showLog.log.activeSelf);
			Assert.False(showLog.enabled);
		}
	}

	[Fact]
	public void TyrannosaurusEyesShowAtStart() {
		var dancer = Make("dancer", null, typeof(ShowTyrannosaurusEyes));
		var eyes = Make("eyes", dancer);
		eyes.SetActive(false);
		dancer.GetComponent<ShowTyrannosaurusEyes>().eyes = eyes;
		dancer.SetActive(true);

		PlayerLoop.Step(0.1f);
		Assert.True(eyes.activeSelf);
	}

	[Fact]
	public void TapSetsTheDancersState() {
		var dancer = Make("dancer", null, typeof(Animator), typeof(TapSpecialize), typeof(TouchGameObject));
		dancer.SetActive(true);
		PlayerLoop.Step(0.1f);

		dancer.GetComponent<TouchGameObject>().TouchStart();
		// No Step runs between the tap and the check, so the state must be set inside the Tap
		// message itself.
		Assert.Equal(1, dancer.GetComponent<Animator>().GetInteger("state"));
	}
}
