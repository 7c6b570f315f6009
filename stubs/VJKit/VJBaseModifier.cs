// Stands in for the VJKit asset's VJBaseModifier, which no registry serves. VJKit's audio analysis is not
// rebuilt: the host hands the VJ level to VJPerformAction.
using UnityEngine;

public abstract class VJBaseModifier : MonoBehaviour {
	public float standardValue;
	public float mHighlightedNormalized;
	public string mNormalName;
	public string mHighlightedName;
	public int mNormalID;
	public int mHighlightedID;
	public GameObject mInstallGameObject;

	public virtual void Awake() {
	}

	public virtual void Start() {
	}

	public abstract void VJPerformAction(GameObject go, float value);
}
