// A plain stand-in for the Unity engine: the components, assets and messages that the scripts use.
using System;

namespace UnityEngine {
	public class Texture : Object { }

	public class AudioClip : Object { }

	public class Material : Object {
		public Color color;
		public Texture mainTexture;

		internal Material Copy() => (Material)MemberwiseClone();
	}

	public class Renderer : Component {
		public Material material = new();
		public bool enabled = true;

		internal override Component Copy(GameObject owner) {
			var copy = (Renderer)base.Copy(owner);
			copy.material = material.Copy();
			return copy;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		internal Vector3 force;

		public void AddForce(Vector3 force) => this.force += force;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Collision {
		public GameObject gameObject { get; internal init; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
	}

	// Stands in for the audio device: says what sounds.
	public class AudioSource : Component {
		public void Play() => Console.WriteLine("sound: " + gameObject.name);
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + gameObject.name + " " + clip.name);
	}
}
