/*
 * Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): the widgets keep their
 * values, and an event calls its listeners when invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> listeners = new List<Delegate>();

		/// <summary>A copy whose listeners on original components call the copies instead.</summary>
		internal UnityEventBase CopyFor(Dictionary<object, object> map)
		{
			var copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (Delegate d in listeners)
				copy.listeners.Add(d.Target != null && map.TryGetValue(d.Target, out object t) ? Delegate.CreateDelegate(d.GetType(), t, d.Method) : d);
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToList()) a(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		/// <summary>Stand-in only: the size SetNativeSize last gave, from the sprite.</summary>
		public Vector2 size;
		public void SetNativeSize() { if (sprite != null) size = new Vector2(sprite.textureRect.width, sprite.textureRect.height); }
	}

	public class Text : Behaviour { public string text = ""; }

	public class Slider : Behaviour
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		float current;

		/// <summary>Setting a new value calls onValueChanged, as in Unity.</summary>
		public float value
		{
			get { return current; }
			set { value = Math.Clamp(value, 0f, 1f); if (value != current) { current = value; onValueChanged.Invoke(value); } }
		}
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class GraphicRaycaster : Behaviour { }
}
