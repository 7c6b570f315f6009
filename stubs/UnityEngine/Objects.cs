// Stands in for Unity's engine (UnityEngine.dll): objects, components and transforms, with only the
// members that the scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// This stub only tests for null; Unity also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(require.type.IsInstanceOfType)) {
					AddComponent(require.type);
				}
			}
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) {
				PlayerLoop.behaviours.Add(behaviour);
				if (activeInHierarchy) {
					PlayerLoop.Awake(behaviour);
				}
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T GetComponentInParent<T>() {
			for (var t = transform; t != null; t = t.parent) {
				var component = t.gameObject.GetComponent<T>();
				if (component != null) {
					return component;
				}
			}
			return default;
		}

		// Awake on what this wakes, OnDisable on what this puts to sleep, children included.
		public void SetActive(bool value) {
			var was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) {
				Activated(this, value);
			}
		}

		static void Activated(GameObject go, bool active) {
			foreach (var behaviour in go.GetComponents<MonoBehaviour>()) {
				if (active) {
					PlayerLoop.Awake(behaviour);
				} else if (behaviour.enabled) {
					PlayerLoop.Send(behaviour, "OnDisable");
				}
			}
			foreach (Transform child in go.transform) {
				if (child.gameObject.activeSelf) {
					Activated(child.gameObject, active);
				}
			}
		}

		// Finds an active object by name, or by a "Parent/child" path.
		public static GameObject Find(string path) {
			var names = path.Split('/');
			foreach (var go in PlayerLoop.objects.Where(a => a.name == names[0] && a.activeInHierarchy)) {
				var t = go.transform;
				foreach (var name in names.Skip(1)) {
					t = t.children.FirstOrDefault(a => a.gameObject.name == name && a.gameObject.activeInHierarchy);
					if (t == null) {
						break;
					}
				}
				if (t != null) {
					return t.gameObject;
				}
			}
			return null;
		}

		public void SendMessage(string methodName) {
			foreach (var behaviour in GetComponents<MonoBehaviour>()) {
				PlayerLoop.Send(behaviour, methodName);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get => isEnabled;
			// Setting enabled back to true sends nothing in this stub, whereas Unity calls
			// OnEnable on a behaviour whose object is active.
			set {
				var was = isEnabled && gameObject.activeInHierarchy;
				isEnabled = value;
				if (was && !value && this is MonoBehaviour behaviour) {
					PlayerLoop.Send(behaviour, "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get => parentTransform;
			set {
				var (p, r, s) = (position, rotation, lossyScale);
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				var ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 localEulerAngles {
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 forward => rotation * Vector3.forward;

		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.GetEnumerator();

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public Vector3 TransformPoint(Vector3 point) {
			var local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parent == null ? local : parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			var local = Quaternion.Inverse(localRotation) * ((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class HideInInspector : Attribute {
	}
}
