using UnityEngine;

[AddComponentMenu("VJKit/Modifiers/GameObject Property")]
public class VJGameObjectModifier : VJBaseModifier {	
	public GameObjectPropertyType propertyToModify;

	public override void VJPerformAction(GameObject go,float value) {
		// Property types not listed here leave the object unchanged.
		switch (propertyToModify) {
		// Active only when value is strictly greater, so a value equal to standardValue
		// deactivates.
		case GameObjectPropertyType.gameObjectActive:
			// Are we selecting above or below the threshold?
			go.SetActive(value > standardValue);
			break;
		// Tag and layer take the highlighted one only when value is exactly 1.0.
		case GameObjectPropertyType.tag:
			// Getting a normalized value?
			if(value == 1.0f) {
				// Use the Highlighted value
				go.tag = mHighlightedName;
			} else {
				// Use the Normal value
				go.tag = mNormalName;
			}
			break;
		case GameObjectPropertyType.layer:
			// Getting a normalized value?
			if(value == 1.0f) {
				// Use the Highlighted value
				go.layer = mHighlightedID;
			} else {
				// Use the Normal value
				go.layer = mNormalID;
			}
			break;
		}
	}
}
