/*
 * Picks a random dance setup from three values: a danceType, a bpmType and a loop count in
 * loopCountWork.
 */
using UnityEngine;

[System.Serializable]
public class DanceCondition {
	// dance00 から dance05 まで
	const int DanceTypeCount = 6;
	const int BpmTypeCount = 3;
	const int LoopCountMin = 1;
	const int LoopCountMax = 4;

	public int danceType;
	public int bpmType;
	public int loopCountWork;

	/// <summary>
	/// Unity's int Range excludes its max, hence the + 1 that lets loopCountWork reach 4; danceType
	/// comes out as 0..5 and bpmType as 0..2.
	/// </summary>
	public static DanceCondition random() {
		return new DanceCondition {
			danceType = Random.Range(0, DanceTypeCount),
			bpmType = Random.Range(0, BpmTypeCount),
			loopCountWork = Random.Range(LoopCountMin, LoopCountMax + 1),
		};
	}
}
