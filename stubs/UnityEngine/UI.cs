// Stand-in for Unity's UI, events, event system and scene management (not Unity's code): only the
// members the scripts call, plus the persistent listeners that the Inspector would have wired.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>
	/// A persistent listener calls a named method (with an optional argument) on a target object, as
	/// wired in the Inspector; copies of an object tree point their listeners at the copied targets.
	/// </summary>
	public class UnityEvent
	{
		internal readonly List<(Object target, string method, object argument)> calls = new List<(Object, string, object)>();

		public void AddPersistentListener(Object target, string method, object argument = null) => calls.Add((target, method, argument));

		public void Invoke()
		{
			foreach (var (target, method, argument) in calls.ToArray())
				if (target)
					Engine.Call(target, method, argument, argument != null);
		}

		internal UnityEvent CopyWith(Func<object, object> remap)
		{
			UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
			foreach (var (target, method, argument) in calls)
				copy.calls.Add(((Object)remap(target), method, argument));
			return copy;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

	public interface IDragHandler { void OnDrag(PointerEventData eventData); }

	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;

		public void SetNativeSize() { }
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The game keeps one scene; nothing here is called.</summary>
	public static class SceneManager { }
}
