/*
 * Prepare caches the Animator of every dancer and Release drops them. ResetCondition counts down
 * the current condition's loops whenever currentPeaks rises above peaks, switching to a random
 * condition once that count runs out. It then writes the dance and bpm choice to every Animator
 * and clears their random-start values. SetCondition and VJPerformAction clear the isRandomStart
 * flag, for all Animators or for a single object.
 */
using UnityEngine;
using System.Linq;

[AddComponentMenu("VJKit/Modifiers/DanceCondition")]
public class VJDanceConditionModifier : VJBaseModifier, IPrepare {
	public float[] staminas;
	public float staminaMin;
	public float staminaMax;
	public DanceCondition defaultDanceCondition;
	public DanceCondition condition;
	public bool isRecoverStamina;
	public int minLoopCount;
	public int maxLoopCount;
	public int forceLoopCount;
	public float currentPeaks;
	public float peaks;
	public float peaksThresholdRate;
	Animator[] animators = null;
	int lastNormalizedTime = 0;
	public int loopCountWork = 0;

	public override void Awake() {
		// Starts from defaultDanceCondition; ResetCondition changes condition later.
		this.condition = defaultDanceCondition;
	}

	public void ResetCondition() {
		// Needs Prepare to have run first, because animators is null before Prepare and again
		// after Release.
		foreach (Animator animator in animators) {
			if (peaks < currentPeaks) {
				// Zeroing this during the first pass means that, with a peaks of 0 or more, the
				// count drops at most once per call. The random pick also happens before any
				// write, so every Animator gets the same condition.
				currentPeaks = 0.0f;
				this.condition.loopCountWork -= 1;

				if (this.condition.loopCountWork <= 0) {
					// Takes effect when loopCountWork falls to 0 or below: a count of 1 switches
					// on the first peak above the threshold.
					this.condition = DanceCondition.random();
				}
			}

			// 初期化
			animator.SetBool("isRandomStart", false);
			animator.SetFloat("isRandomState", 0.0f);
			// The condition's dance and bpm types go to each Animator as integers.
			animator.SetInteger("danceSelect", this.condition.danceType);
			animator.SetInteger("bpmSelect", this.condition.bpmType);
		}
	}

	public void Prepare(GameObject[] dancers) {
		// Each dancer should carry an Animator; GetComponent gives null for a dancer that has
		// none.
		animators = dancers.Select(a => a.GetComponent<Animator>()).ToArray();
	}

	public void Release(GameObject[] dancers) {
		animators = null;
	}

	public void SetCondition() {
		// Only the first Animator is checked, but when it is set the flag is cleared on all of
		// them, so the array must not be empty.
		if (animators[0].GetBool("isRandomStart")) {
			System.Array.ForEach(animators, animator => {
				// 反映タイミングに達したらRandomStartを解除
				animator.SetBool("isRandomStart", false);
			});
		}
	}

	public override void VJPerformAction(GameObject go, float value) {
		// go must carry an Animator, and only that one is cleared.
		var animator = go.GetComponent<Animator>();
		if (animator.GetBool("isRandomStart")) {
			// 反映タイミングに達したらRandomStartを解除
			animator.SetBool("isRandomStart", false);
		}
	}
}
