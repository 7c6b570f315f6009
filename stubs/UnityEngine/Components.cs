// Stands in for Unity's engine (UnityEngine.dll): the built-in components and physics, with only the
// members that the scripts, the example and the tests call. Nothing is drawn or animated: each keeps
// the values that are set on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		AnimatorStateInfo state;

		public float speed = 1.0f;

		T Get<T>(string name) => parameters.TryGetValue(name, out var value) ? (T)value : default;

		public int GetInteger(string name) => Get<int>(name);
		public bool GetBool(string name) => Get<bool>(name);
		public float GetFloat(string name) => Get<float>(name);
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }

		public void Play(string stateName) { state = new AnimatorStateInfo { name = stateName }; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;
	}

	public struct AnimatorStateInfo {
		internal string name;

		public bool IsName(string name) => this.name == name;
	}

	public class AnimationClip : Object {
	}

	public class AnimationState {
		public float normalizedTime;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationClip clip;

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) {
					states[name] = new AnimationState();
				}
				return states[name];
			}
		}
	}

	// The bounds are those of a unit cube at the transform, sized by its scale.
	public class Renderer : Behaviour {
		public Bounds bounds {
			get {
				var s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class Material : Object {
		public Color color;
	}

	public class MeshRenderer : Renderer {
		public Material sharedMaterial;
	}

	public class SkinnedMeshRenderer : Renderer {
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();

		public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
		public float GetBlendShapeWeight(int index) => weights.GetValueOrDefault(index);
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60.0f;
		public float farClipPlane = 1000.0f;
		public int pixelWidth = 640;
		public int pixelHeight = 480;

		// A perspective ray from the camera through the pixel; the camera looks down its forward axis.
		public Ray ScreenPointToRay(Vector3 position) {
			var tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			var x = (2.0f * position.x / pixelWidth - 1.0f) * tan * pixelWidth / pixelHeight;
			var y = (2.0f * position.y / pixelHeight - 1.0f) * tan;
			return new Ray(transform.position, (transform.rotation * new Vector3(x, y, 1.0f)).normalized);
		}
	}

	public class Collider : Component {
	}

	public class SphereCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform => collider.transform;
	}

	public static class Physics {
		// The nearest sphere of an active object in the layer mask that the ray meets from outside.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			var direction = ray.direction.normalized;
			var spheres = PlayerLoop.objects.Where(a => a.activeInHierarchy && (layerMask & (1 << a.layer)) != 0).SelectMany(a => a.GetComponents<SphereCollider>());
			foreach (var sphere in spheres) {
				var s = sphere.transform.lossyScale;
				var radius = sphere.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				var center = sphere.transform.TransformPoint(sphere.center);
				var along = Vector3.Dot(center - ray.origin, direction);
				var across = (ray.origin + direction * along - center).sqrMagnitude;
				if (across > radius * radius) {
					continue;
				}
				var distance = along - Mathf.Sqrt(radius * radius - across);
				if (distance >= 0.0f && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance)) {
					var point = ray.origin + direction * distance;
					hitInfo = new RaycastHit { point = point, normal = (point - center).normalized, distance = distance, collider = sphere };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
