// Stand-in for the Unity engine (not the engine): Object, GameObject, Component, Behaviour and
// MonoBehaviour, with only the members that the game's scripts call. The frame loop, scenes and
// script messages live in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		internal virtual bool IsGone { get { return destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aGone = a is null || a.IsGone, bGone = b is null || b.IsGone;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsGone; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, default); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, default); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation); }

		// Takes effect at the end of the frame step.
		public static void Destroy(Object obj) { Engine.Doom(obj); }

		public static Object FindObjectOfType(Type type) { return Engine.FindActive(type); }

		public static T FindObjectOfType<T>() where T : Object { return (T)Engine.FindActive(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;

		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			Engine.Register(this);
		}

		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && selfActive && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (selfActive == value) {
				return;
			}
			selfActive = value;
			Engine.Sync(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T t) {
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		// The object itself and its active descendants.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		void Collect<T>(GameObject go, List<T> found)
		{
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children) {
				if (child.gameObject.activeInHierarchy) {
					Collect(child.gameObject, found);
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.owner = this;
			components.Add(component);
			Engine.Sync(this);
			return component;
		}

		// Calls the named method on each script of this object that has it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) {
					Engine.Call(c, methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		// live: enabled in the engine's sense (OnEnable seen, OnDisable not yet); awoken: ever live.
		internal bool live, started, awoken;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		internal override bool IsGone { get { return destroyed || owner is null || owner.destroyed; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

		// Stand-in components: called when the object becomes active or inactive in the hierarchy.
		internal virtual void Activated(bool on) { }

		// Stand-in components: after a copy by Instantiate, references are pointed at the copies.
		internal virtual void Remap(Func<Object, Object> remap) { }

		internal Component ShallowCopy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Waits on scaled time, so it stops while Time.timeScale is 0.
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Engine.CancelInvokes(this); }

		public void StartCoroutine(string methodName) { Engine.StartRoutine(this, methodName); }
	}
}
