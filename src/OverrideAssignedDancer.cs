using UnityEngine;

/// <summary>
/// 特殊演出の基底
/// </summary>
public class OverrideAssignedDancer : MonoBehaviour {
}
