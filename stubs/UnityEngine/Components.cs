// Stand-in for the Unity engine's built-in components (not the engine): no rendering, sound or
// physics runs. Sizes, clip events and durations are set by the host; contacts are delivered by
// the host through GameObject.SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		// The sprite's size, set by the host.
		public Vector3 size;

		public Bounds bounds
		{
			get {
				Vector3 scale = transform.localScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), size.z * Math.Abs(scale.z)));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		// As the object's renderer.
		public Bounds bounds
		{
			get {
				Renderer renderer = GetComponent<Renderer>();
				return renderer is null ? new Bounds(transform.position, Vector3.zero) : renderer.bounds;
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; private set; }

		public Collision2D(GameObject other) { gameObject = other; }
	}

	public class PointEffector2D : Behaviour { }

	public class Rigidbody2D : Component
	{
		public Vector3 velocity;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> integers = new Dictionary<string, int>();
		Dictionary<string, bool> booleans = new Dictionary<string, bool>();
		Dictionary<string, string[]> clipEvents = new Dictionary<string, string[]>();

		// Host: the clip played while the int parameter holds this value sends these messages.
		public void AddClipEvents(string parameter, int value, params string[] messages)
		{
			clipEvents[parameter + "=" + value] = messages;
		}

		public int GetInteger(string name)
		{
			int value;
			return integers.TryGetValue(name, out value) ? value : 0;
		}

		public void SetInteger(string name, int value)
		{
			if (GetInteger(name) == value) {
				return;
			}
			integers[name] = value;
			string[] messages;
			if (clipEvents.TryGetValue(name + "=" + value, out messages)) {
				Engine.QueueClipEvents(this, name, value, messages);
			}
		}

		public bool GetBool(string name)
		{
			bool value;
			return booleans.TryGetValue(name, out value) && value;
		}

		public void SetBool(string name, bool value) { booleans[name] = value; }

		internal override void Remap(Func<Object, Object> remap)
		{
			integers = new Dictionary<string, int>(integers);
			booleans = new Dictionary<string, bool>(booleans);
		}
	}

	public class AudioClip : Object
	{
		// Host: a blank placeholder clip.
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public class ParticleSystem : Component
	{
		// Host-set, in seconds of scaled time.
		public float duration = 1f;
		double since;

		public bool isPlaying { get { return Engine.Clock - since < duration; } }

		internal override void Activated(bool on)
		{
			if (on) {
				since = Engine.Clock;
			}
		}
	}

	public class Camera : Behaviour
	{
		static Camera cached;

		public float orthographicSize;
		public float aspect;

		// The enabled Camera on the active object tagged MainCamera.
		public static Camera main
		{
			get {
				if (IsMain(cached)) {
					return cached;
				}
				foreach (GameObject go in Engine.Objects) {
					Camera camera = go.GetComponent<Camera>();
					if (IsMain(camera)) {
						return cached = camera;
					}
				}
				return null;
			}
		}

		static bool IsMain(Camera camera)
		{
			return !(camera is null) && !camera.IsGone && camera.enabled && camera.tag == "MainCamera" && camera.gameObject.activeInHierarchy;
		}
	}
}
