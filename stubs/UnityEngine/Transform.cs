// Stand-in for the Unity engine's Transform (not the engine): a parent, children, and positions
// where the world position is the parent's position plus the local one (no rotation or scale of
// the parent applies).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		// Setting it keeps the world position.
		public Transform parent
		{
			get { return parentTransform; }
			set {
				if (ReferenceEquals(parentTransform, value)) {
					return;
				}
				Vector3 world = position;
				if (!(parentTransform is null)) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (!(value is null)) {
					value.children.Add(this);
				}
				position = world;
				Engine.Sync(gameObject);
			}
		}

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion(localEulerAngles); }
			set { localEulerAngles = value.euler; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		// A direct child by name, or null.
		public Transform FindChild(string name)
		{
			foreach (Transform child in children) {
				if (child.name == name) {
					return child;
				}
			}
			return null;
		}

		public void Translate(Vector3 translation) { localPosition += translation; }
	}
}
