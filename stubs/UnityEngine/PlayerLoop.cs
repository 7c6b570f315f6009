// Stands in for Unity's engine (UnityEngine.dll): the player loop that sends the scripts their messages,
// with time, input and gizmos. The host builds a scene and calls Step once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class PlayerLoop {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		// Calls the method of that name, private or public, the most derived class's first; the
		// script's own exception goes up to the caller.
		internal static void Send(MonoBehaviour behaviour, string methodName) {
			for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null) {
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}

		internal static void Awake(MonoBehaviour behaviour) {
			if (!behaviour.awoken) {
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
		}

		// One frame: Start on the behaviours not started yet, then Update, then LateUpdate.
		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			foreach (var methodName in new[] { "Start", "Update", "LateUpdate" }) {
				foreach (var behaviour in behaviours.ToArray()) {
					if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && (methodName != "Start" || !behaviour.started)) {
						behaviour.started = true;
						Send(behaviour, methodName);
					}
				}
			}
			Input.wasHeld = (bool[])Input.mouseHeld.Clone();
		}

		// Empties the scene and the engine's static state, so that the next scene starts fresh.
		public static void Clear() {
			objects.Clear();
			behaviours.Clear();
			Time.deltaTime = 0.0f;
			Input.mousePosition = Vector3.zero;
			Input.mouseHeld = new bool[3];
			Input.wasHeld = new bool[3];
			Gizmos.color = Color.yellow;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	// The host sets the pointer: its position and the buttons held.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool[] mouseHeld = new bool[3];
		internal static bool[] wasHeld = new bool[3];

		public static bool GetMouseButton(int button) => mouseHeld[button];
		public static bool GetMouseButtonDown(int button) => mouseHeld[button] && !wasHeld[button];
	}

	// Draws by writing a line.
	public static class Gizmos {
		public static Color color = Color.yellow;

		public static void DrawWireSphere(Vector3 center, float radius) {
			Console.WriteLine($"DrawWireSphere {color} {center} {radius}");
		}
	}
}
