// Stand-in for Unity's player loop (not Unity's code): the one scene's objects, the lifecycle messages,
// Invoke, coroutines, Destroy and Instantiate. The host drives it a frame at a time (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Step moves the clock forward by exactly this much, unlike Unity, where a frame
		/// lasts as long as it takes.
		/// </summary>
		public const float FrameTime = 0.02f;

		/// <summary>While set, new game objects are prefab assets: never in the scene, never sent messages.</summary>
		public static bool BuildingAssets;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> dying = new List<Object>();
		static readonly List<(Object target, double due)> delayedDestroys = new List<(Object, double)>();
		static readonly List<(MonoBehaviour target, string method, double due, float repeat)> invokes = new List<(MonoBehaviour, string, double, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static long frame;
		static double now;

		/// <summary>Ends the scene: every object is destroyed and the clock starts again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
				MarkDestroyed(go);
			objects.Clear();
			dying.Clear();
			delayedDestroys.Clear();
			invokes.Clear();
			coroutines.Clear();
			frame = 0;
			now = 0;
			Time.time = 0f;
			Input.keysDown.Clear();
			Input.touches = new Touch[0];
			Debug.messages.Clear();
			Debug.exceptions.Clear();
			Host.Log.Clear();
		}

		internal static void Register(GameObject go)
		{
			if (!go.isAsset)
				objects.Add(go);
		}

		/// <summary>Runs one frame: Start, the host's input, Update, invokes, coroutines, then the frame's destroys.</summary>
		public static void Step(Action input = null)
		{
			frame++;
			now = frame * (double)FrameTime;
			Time.time = (float)now;

			foreach (var d in delayedDestroys.ToArray())
				if (d.due <= now + 1e-6)
				{
					delayedDestroys.Remove(d);
					Destroy(d.target, 0f);
				}

			foreach (MonoBehaviour mb in Behaviours())
				if (mb.onEnableSent && !mb.started)
				{
					mb.started = true;
					Call(mb, "Start");
				}

			if (input != null)
				Safe(input);

			foreach (MonoBehaviour mb in Behaviours())
				if (mb.onEnableSent && mb.started)
					Call(mb, "Update");

			RunInvokes();
			RunCoroutines();
			EndFrame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb)
						list.Add(mb);
			return list;
		}

		internal static void Safe(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
			}
		}

		/// <summary>Sends Awake, OnEnable and OnDisable to the behaviours below go whose state changed.</summary>
		internal static void Refresh(GameObject go)
		{
			if (go.isAsset || go.destroyed)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && !b.destroyed)
				{
					bool active = go.activeInHierarchy;
					if (active && !b.awoken)
					{
						b.awoken = true;
						Call(b, "Awake");
					}
					bool on = active && b.enabled && !b.dying && !go.dying && !b.destroyed;
					if (on && !b.onEnableSent)
					{
						b.onEnableSent = true;
						Call(b, "OnEnable");
					}
					else if (!on && b.onEnableSent)
					{
						b.onEnableSent = false;
						Call(b, "OnDisable");
					}
				}
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			if (methods.TryGetValue((type, name, withArgument), out MethodInfo found))
				return found;
			MethodInfo fallback = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					int count = m.GetParameters().Length;
					if (m.Name != name || count > 1)
						continue;
					if ((count == 1) == withArgument)
					{
						found = m;
						break;
					}
					fallback ??= m;
				}
			found ??= fallback;
			methods[(type, name, withArgument)] = found;
			return found;
		}

		/// <summary>Calls the named method (private too) on target; a missing method is no call, an exception is logged.</summary>
		internal static void Call(Object target, string name, object argument = null, bool withArgument = false)
		{
			MethodInfo m = FindMethod(target.GetType(), name, withArgument);
			if (m == null)
				return;
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = null;
			if (parameters.Length == 1)
			{
				Type p = parameters[0].ParameterType;
				args = new[] { argument == null ? (p.IsValueType ? Activator.CreateInstance(p) : null) : argument is IConvertible && p.IsPrimitive ? Convert.ChangeType(argument, p) : argument };
			}
			Safe(() => m.Invoke(target, args));
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
			=> invokes.Add((target, method, now + time, repeat));

		internal static void CancelInvoke(MonoBehaviour target, string method)
			=> invokes.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));

		static void RunInvokes()
		{
			for (int guard = 0; guard < 100000; guard++)
			{
				int next = -1;
				for (int i = 0; i < invokes.Count; i++)
					if (invokes[i].due <= now + 1e-6 && (next < 0 || invokes[i].due < invokes[next].due))
						next = i;
				if (next < 0)
					return;
				var inv = invokes[next];
				if (!inv.target || inv.repeat < 0f)
					invokes.RemoveAt(next);
				else
					invokes[next] = (inv.target, inv.method, inv.due + Math.Max(inv.repeat, 1e-4), inv.repeat);
				if (inv.target)
					Call(inv.target, inv.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutine(IEnumerator routine) => coroutines.RemoveAll(c => ReferenceEquals(c.routine, routine));

		static void Advance(Coroutine c)
		{
			bool more = false;
			Safe(() => more = c.routine.MoveNext());
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			c.resumeAt = (float)(now + (c.routine.Current is WaitForSeconds w ? w.seconds : FrameTime / 2));
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c))
					continue;
				if (!c.owner)
					coroutines.Remove(c);
				else if (c.resumeAt <= now + 1e-4)
					Advance(c);
			}
		}

		/// <summary>OnDisable now; the object (with its children, after their OnDestroy) or component is removed at the end of the frame.</summary>
		internal static void Destroy(Object obj, float t)
		{
			if (!obj || obj.dying)
				return;
			if (t > 0f)
			{
				delayedDestroys.Add((obj, now + t));
				return;
			}
			if (obj is GameObject go)
			{
				MarkDying(go);
				dying.Add(go);
				Refresh(go);
			}
			else if (obj is Component c)
			{
				c.dying = true;
				dying.Add(c);
				Refresh(c.gameObject);
			}
		}

		static void MarkDying(GameObject go)
		{
			go.dying = true;
			foreach (Transform child in go.transform.children)
				MarkDying(child.gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				MarkDestroyed(child.gameObject);
		}

		static void SendOnDestroy(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.awoken)
					Call(b, "OnDestroy");
			foreach (Transform child in go.transform.children.ToArray())
				SendOnDestroy(child.gameObject);
		}

		static void EndFrame()
		{
			while (dying.Count > 0)
			{
				Object obj = dying[0];
				dying.RemoveAt(0);
				if (obj is GameObject go)
				{
					go.transform.Adopt(null);
					SendOnDestroy(go);
					MarkDestroyed(go);
				}
				else if (obj is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			objects.RemoveAll(go => go.destroyed);
			Input.keysDown.Clear();
			Input.touches = new Touch[0];
		}

		public static IEnumerable<GameObject> Objects() => objects.ToArray();

		internal static IEnumerable<T> FindAll<T>()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy && !go.dying)
					foreach (Component c in go.components)
						if (c is T t && !c.destroyed)
							yield return t;
		}

		internal static T Find<T>() where T : Object
		{
			foreach (T t in FindAll<T>())
				return t;
			return null;
		}

		/// <summary>
		/// Copies a whole object tree with its components; every reference inside the copy that pointed
		/// into the original tree (fields, lists, arrays, event targets) points at the copied part.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position)
		{
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool building = BuildingAssets;
			BuildingAssets = false;
			GameObject copy = CopyTree(source, null, map);
			BuildingAssets = building;
			copy.name = source.name + "(Clone)";

			object Remap(object value)
			{
				switch (value)
				{
					case null:
						return null;
					case Object o:
						return map.TryGetValue(o, out object m) ? m : o;
					case UnityEvent e:
						return e.CopyWith(Remap);
					case Array a:
						Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
						for (int i = 0; i < a.Length; i++)
							na.SetValue(Remap(a.GetValue(i)), i);
						return na;
					case IList l when value.GetType().IsGenericType:
						IList nl = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in l)
							nl.Add(Remap(item));
						return nl;
					default:
						return value;
				}
			}

			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component from && !(from is Transform))
					for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
							if ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField)))
								f.SetValue(pair.Value, Remap(f.GetValue(from)));

			copy.transform.position = position ?? source.transform.position;
			Refresh(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.active = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.Adopt(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(cc);
					map[c] = cc;
				}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}
	}
}
