// Stand-in for Unity's UI (not the engine): Text, Button and Toggle, whose events hold the host's
// wiring as (target component, method name) pairs.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<KeyValuePair<Component, string>> calls = new List<KeyValuePair<Component, string>>();

		// Host: the method of the target that the event calls, as a scene's wiring would.
		public void AddPersistentListener(Component target, string methodName)
		{
			calls.Add(new KeyValuePair<Component, string>(target, methodName));
		}

		public void Invoke()
		{
			foreach (KeyValuePair<Component, string> call in calls.ToArray()) {
				Engine.Call(call.Key, call.Value);
			}
		}

		internal UnityEvent Remapped(Func<Object, Object> remap)
		{
			UnityEvent copy = new UnityEvent();
			foreach (KeyValuePair<Component, string> call in calls) {
				copy.AddPersistentListener((Component)remap(call.Key), call.Value);
			}
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();

		internal override void Remap(Func<Object, Object> remap) { onClick = onClick.Remapped(remap); }
	}

	public class Toggle : Behaviour
	{
		public bool isOn = true;
		public UnityEvent onValueChanged = new UnityEvent();

		internal override void Remap(Func<Object, Object> remap) { onValueChanged = onValueChanged.Remapped(remap); }
	}
}
