// Stands in for the VJKit asset's GameObjectPropertyType, which no registry serves.
public enum GameObjectPropertyType {
	gameObjectActive,
	tag,
	layer
}
