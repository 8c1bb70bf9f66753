// The host's side of the engine stand-in (not Unity's code): what a player's device and Unity's player
// loop would do. Both the start (play/) and the tests drive the game through these calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>What the player saw and heard, in order: sounds, links, ads, the quit, logged exceptions.</summary>
		public static readonly List<string> Log = new List<string>();

		public static void Record(string what) => Log.Add(what);

		public static void Run(float seconds)
		{
			int frames = (int)System.Math.Round(seconds / Engine.FrameTime);
			for (int i = 0; i < frames; i++)
				Engine.Step();
		}

		/// <summary>The first live object of that name that is active in the hierarchy, or null.</summary>
		public static GameObject Find(string name)
			=> Engine.Objects().FirstOrDefault(go => go.name == name && go.activeInHierarchy && !go.dying);

		public static IEnumerable<string> Tappable()
			=> Engine.Objects().Where(go => Shown(go) && go.GetComponent<Button>() is Button b && b.enabled).Select(go => go.name);

		/// <summary>
		/// Active in the hierarchy and not shrunk to nothing: a part whose own or a parent's scale is
		/// zero covers no screen, so Unity's raycasts and so taps miss it.
		/// </summary>
		static bool Shown(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.localScale.x == 0f || t.localScale.y == 0f)
					return false;
			return go.activeInHierarchy;
		}

		public static IEnumerable<string> Draggable()
			=> Engine.Objects().Where(go => go.activeInHierarchy && Handlers<IBeginDragHandler>(go).Any()).Select(go => go.name);

		static IEnumerable<T> Handlers<T>(GameObject go)
			=> go.components.Where(c => c is T && c is Behaviour b && b.enabled && !b.destroyed && go.activeInHierarchy).Cast<T>().ToList();

		/// <summary>A tap: onClick runs only when the button is shown (active, not shrunk to nothing) and enabled.</summary>
		public static bool Tap(GameObject go)
		{
			bool clicked = false;
			Input.mousePosition = go.transform.position;
			Engine.Step(() =>
			{
				Button b = go.GetComponent<Button>();
				if (b && b.enabled && Shown(go))
				{
					clicked = true;
					b.onClick.Invoke();
				}
			});
			return clicked;
		}

		/// <summary>
		/// Drags a onto b: begin, one drag that moves a onto b (a collision starts when both are active
		/// with enabled colliders), rubFrames frames of staying and dragging, then end and exit.
		/// Only active and enabled drag handlers are sent the drag; with none, nothing happens.
		/// </summary>
		public static bool Drag(GameObject a, GameObject b, int rubFrames = 0)
		{
			if (!Handlers<IBeginDragHandler>(a).Any() && !Handlers<IDragHandler>(a).Any())
				return false;
			PointerEventData data = new PointerEventData();
			bool touching = false;
			Engine.Step(() =>
			{
				foreach (var h in Handlers<IBeginDragHandler>(a))
					Engine.Safe(() => h.OnBeginDrag(data));
			});
			Input.mousePosition = b.transform.position;
			data.position = b.transform.position;
			Engine.Step(() =>
			{
				foreach (var h in Handlers<IDragHandler>(a))
					Engine.Safe(() => h.OnDrag(data));
				touching = Touching(a, b);
				if (touching)
					Collide("OnCollisionEnter2D", a, b);
			});
			for (int i = 0; i < rubFrames; i++)
				Engine.Step(() =>
				{
					if (touching)
						Collide("OnCollisionStay2D", a, b);
					foreach (var h in Handlers<IDragHandler>(a))
						Engine.Safe(() => h.OnDrag(data));
				});
			Engine.Step(() =>
			{
				foreach (var h in Handlers<IEndDragHandler>(a))
					Engine.Safe(() => h.OnEndDrag(data));
				if (touching)
					Collide("OnCollisionExit2D", a, b);
			});
			return true;
		}

		static bool Touching(GameObject a, GameObject b)
			=> a.activeInHierarchy && b.activeInHierarchy && a.GetComponent<BoxCollider2D>() is BoxCollider2D ca && ca.enabled
				&& b.GetComponent<BoxCollider2D>() is BoxCollider2D cb && cb.enabled;

		static void Collide(string message, GameObject a, GameObject b)
		{
			foreach (Component c in a.components.ToArray())
				if (c is MonoBehaviour)
					Engine.Call(c, message, new Collision2D { gameObject = b }, true);
			foreach (Component c in b.components.ToArray())
				if (c is MonoBehaviour)
					Engine.Call(c, message, new Collision2D { gameObject = a }, true);
		}

		/// <summary>A touch that begins, then ends a frame later, to the right or to the left.</summary>
		public static void Swipe(bool right)
		{
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(0f, 0f) } };
			Engine.Step();
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(right ? 100f : -100f, 0f) } };
			Engine.Step();
		}

		/// <summary>The device's back key: Escape, down for one frame.</summary>
		public static void Back()
		{
			Input.keysDown.Add(KeyCode.Escape);
			Engine.Step();
		}
	}
}
