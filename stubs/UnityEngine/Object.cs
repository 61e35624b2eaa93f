// A plain stand-in for the Unity engine: objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies only the object's own components, not its children, unlike Unity, which clones
		/// the whole hierarchy; here the original must be a GameObject.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var component in source.components.Skip(1)) {
				copy.Add(component.Copy(copy));
			}
			return copy;
		}

		/// <summary>
		/// The object and its children leave Live at once and leave the list at the next Flush,
		/// unlike Unity, where destruction happens after the current Update.
		/// </summary>
		public static void Destroy(Object obj) {
			var gameObject = Owner(obj);
			gameObject.destroyed = true;
			foreach (var child in gameObject.transform.children) {
				Destroy(child.gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object target) => Owner(target).kept = true;

		public static Object[] FindObjectsOfType(Type type) =>
			PlayerLoop.Components().Where(type.IsInstanceOfType).ToArray();

		static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;
	}

	public class GameObject : Object {
		public string tag;
		internal List<Component> components = new();
		internal bool destroyed, kept;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get; }
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			Add(component);
			return component;
		}

		internal void Add(Component component) {
			components.Add(component);
			if (PlayerLoop.objects.Contains(this)) {
				component.Send("Awake");
			}
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (var component in components.ToArray()) {
				component.Send(methodName, value);
			}
		}

		public static GameObject Find(string name) => PlayerLoop.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.Live().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object {
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		// Calls the method of that name, private ones too, as the engine does with its messages.
		internal void Send(string methodName, object value = null) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		internal virtual Component Copy(GameObject owner) {
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		Vector3 worldPosition;
		Transform parentTransform;
		internal List<Transform> children = new();
		public Vector3 localScale = new(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		// Children move with their parent.
		public Vector3 position {
			get => worldPosition;
			set {
				foreach (var child in children) {
					child.position += value - worldPosition;
				}
				worldPosition = value;
			}
		}

		public Vector3 forward => rotation * Vector3.forward;

		public Transform parent {
			get => parentTransform;
			set => SetParent(value, true);
		}

		/// <summary>
		/// worldPositionStays is ignored and the world position always stays, unlike Unity when it
		/// is false.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays) {
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
		}

		public void Rotate(Vector3 axis, float angle) => rotation *= Quaternion.AngleAxis(angle, axis);

		public void Rotate(Vector3 eulers) => rotation *= Quaternion.AngleAxis(eulers.y, Vector3.up)
			* Quaternion.AngleAxis(eulers.x, Vector3.right) * Quaternion.AngleAxis(eulers.z, Vector3.forward);

		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

		// Turns the shortest way from forward to the target.
		public void LookAt(Vector3 worldPosition) {
			var to = (worldPosition - position).normalized;
			if (to == Vector3.zero) {
				return;
			}
			var axis = Vector3.Cross(Vector3.forward, to);
			var w = 1 + to.z;
			var length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z + w * w);
			rotation = length < 1e-6f ? new Quaternion(0, 1, 0, 0) : new Quaternion(axis.x / length, axis.y / length, axis.z / length, w / length);
		}
	}
}
