/*
 * Defines AssignmentParam, a struct that bundles a key, a hashtable, an object array and a list.
 * ChangeDanceSpeed raises a dancer's danceSpeed by boost and caps it at max, but only when the
 * handle from Dancer00 is a DanceBase.
 */
using UnityEngine;
using System.Collections;

public struct AssignmentParam {
	public string mainKey;
	public Hashtable dancersHash;
	public object[] mDancers;
	public ArrayList remainderList;

	public AssignmentParam(string mainKey_, Hashtable dancersHash_, object[] mDancers_, ArrayList remainderList_) {
		this.mainKey = mainKey_;
		this.dancersHash = dancersHash_;
		this.mDancers = mDancers_;
		this.remainderList = remainderList_;
	}
}

/// <summary>
/// 特殊演出：神鳴
/// </summary>
public class OverrideAssignedKamiNari : OverrideAssignedDancer {
	// 変更スピード
	void ChangeDanceSpeed(GameObject go, float boost, float max) {
		// go must carry a Dancer00, and its GetHandle result decides whether anything changes.
		var dancer00 = go.GetComponent<Dancer00>();
		var dancer = dancer00.GetHandle();
		// Handles of any other type leave the speed as it was.
		if (dancer is DanceBase) {
			var danceBase = dancer as DanceBase;
			danceBase.danceSpeed += boost;
			// The cap applies after the add: speed 1.8 plus boost 0.5 gives 2.3, which a max of 2
			// clamps down to 2.
			if (max < danceBase.danceSpeed) {
				danceBase.danceSpeed = max;
			}
		}
	}
}
