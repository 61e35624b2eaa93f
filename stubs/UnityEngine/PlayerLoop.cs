// A plain stand-in for the Unity engine: the host side that builds scenes and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class PlayerLoop {
		internal static List<GameObject> objects = new();
		internal static Action[] scenes;
		static HashSet<(Collider, Collider)> contacts = new();
		static GameObject hovered;
		public static List<string> boxes = new();
		public static bool quit;

		// Registers the scene builders, in order, and loads one of them into an empty world.
		public static void Start(int level, params Action[] scenes) {
			PlayerLoop.scenes = scenes;
			objects.Clear();
			contacts.Clear();
			Input.held.Clear();
			hovered = null;
			quit = false;
			Random.generator = new(1);
			Load(level);
			Flush();
		}

		// A prefab is kept aside: only its clones live.
		public static GameObject Prefab(string name) {
			var prefab = new GameObject(name);
			objects.Remove(prefab);
			return prefab;
		}

		public static GameObject[] Live() => objects.Where(g => !g.destroyed).ToArray();

		internal static Component[] Components() => Live().SelectMany(g => g.components).ToArray();

		public static void Frame(IEnumerable<string> keys, Dictionary<string, float> axes, GameObject mouseOver, GameObject mousePress, string buttonPressed) {
			Input.before = Input.held;
			Input.held = new(keys);
			Input.axes = axes;
			GUI.pressed = buttonPressed;
			if (mouseOver != hovered) {
				hovered?.SendMessage("OnMouseExit");
				mouseOver?.SendMessage("OnMouseEnter");
				hovered = mouseOver;
			}
			mousePress?.SendMessage("OnMouseDown");
			foreach (var component in Components().Where(c => !c.started)) {
				component.started = true;
				component.Send("Start");
			}
			Send("Update");
			Physics();
			boxes.Clear();
			Send("OnGUI");
			if (Application.pending >= 0) {
				Load(Application.pending);
			}
			Flush();
		}

		static void Send(string message) {
			foreach (var component in Components()) {
				component.Send(message);
			}
		}

		static void Load(int level) {
			Application.pending = -1;
			foreach (var g in objects.Where(g => !g.kept)) {
				Object.Destroy(g);
			}
			Application.loadedLevel = level;
			Console.WriteLine("level " + level + " " + scenes[level].Method.Name);
			scenes[level]();
		}

		static void Flush() {
			foreach (var g in objects.Where(g => g.destroyed)) {
				g.transform.parent = null;
			}
			objects.RemoveAll(g => g.destroyed);
		}

		// Moves the bodies, then sends the trigger and collision messages of the boxes that overlap.
		static void Physics() {
			// Applies no gravity or drag, unlike Unity, where a Rigidbody falls by default.
			foreach (var body in Live().Select(g => g.rigidbody).Where(b => b != null && !b.isKinematic)) {
				body.velocity += body.force * (Time.deltaTime / body.mass);
				body.force = Vector3.zero;
				body.transform.position += body.velocity * Time.deltaTime;
			}
			var colliders = Live().Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToArray();
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (!Overlap(a.transform, b.transform)) {
						continue;
					}
					touching.Add((a, b));
					var first = !contacts.Contains((a, b));
					// Sends only enter and stay for triggers and enter for collisions, and pairs
					// with no Rigidbody collide too, unlike Unity, which also sends exit messages
					// and needs a Rigidbody.
					if (a.isTrigger || b.isTrigger) {
						if (first) {
							a.SendMessage("OnTriggerEnter", b);
							b.SendMessage("OnTriggerEnter", a);
						}
						a.SendMessage("OnTriggerStay", b);
						b.SendMessage("OnTriggerStay", a);
					}
					else if (first) {
						a.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
						b.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			}
			contacts = touching;
		}

		static bool Overlap(Transform a, Transform b) {
			var distance = a.position - b.position;
			var reach = (a.localScale + b.localScale) / 2;
			return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y && Math.Abs(distance.z) < reach.z;
		}
	}
}
