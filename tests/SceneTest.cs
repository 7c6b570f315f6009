using System;
using UnityEngine;
using Xunit;

// The stand-in's scene is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene and builds it as a Unity scene holds it: a root is built inactive,
// filled with children and components, then activated.
public abstract class SceneTest {
	protected SceneTest() {
		PlayerLoop.Clear();
	}

	protected static GameObject Make(string name, GameObject parent, params Type[] components) {
		var go = new GameObject(name);
		if (parent == null) {
			go.SetActive(false);
		} else {
			go.transform.parent = parent.transform;
		}
		foreach (var type in components) {
			go.AddComponent(type);
		}
		return go;
	}

	protected static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
	}
}
