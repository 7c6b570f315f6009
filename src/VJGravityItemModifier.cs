/*
 * Requires a VJGravityItem on the object; VJPerformAction leaves the object unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(VJGravityItem))]
[AddComponentMenu("VJKit/Modifiers/Gravity Item")]
public class VJGravityItemModifier : VJBaseModifier {
	public override void VJPerformAction(GameObject go, float value) {
	}
}
