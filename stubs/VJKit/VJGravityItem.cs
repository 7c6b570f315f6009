// Stands in for the VJKit asset's VJGravityItem, which no registry serves.
using UnityEngine;

public class VJGravityItem : MonoBehaviour {
}
