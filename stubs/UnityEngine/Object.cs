// Stand-in for the Unity engine (not Unity's code): objects, game objects, components and transforms,
// with only the members the game's scripts call. The player loop behind them is in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspectorAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		public string name { get; set; }

		// destroyed: gone at the end of a frame; dying: Destroy was called and the frame has not ended yet.
		internal bool destroyed, dying;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

		/// <summary>
		/// This does nothing here, while in Unity it keeps the object alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object => Engine.Find<T>();

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);

		/// <summary>
		/// The rotation is ignored here, while Unity gives the copy that rotation.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> (T)Engine.Clone(original, position);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool active = true;
		readonly Transform ownTransform;

		public string tag { get; set; } = "Untagged";

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			isAsset = Engine.BuildingAssets;
			// Every game object gets a RectTransform here, while in Unity a new game object has a
			// plain Transform.
			ownTransform = new RectTransform();
			Attach(ownTransform);
			Engine.Register(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			// The name is copied once here, so renaming the game object later leaves its
			// components' names stale, while in Unity a component's name is always its game
			// object's.
			c.name = name;
			components.Add(c);
		}

		public Transform transform => ownTransform;

		public GameObject gameObject => this;

		public bool activeSelf => active;

		public bool activeInHierarchy => active && !destroyed && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					return t;
			return default;
		}

		public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Refresh(this);
			return c;
		}

		/// <summary>Calls the method on every behaviour of this object; no receiver, no call.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					Engine.Call(c, methodName, value, true);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		// What the player loop has told the behaviour so far.
		internal bool awoken, onEnableSent, started;

		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (gameObject != null)
					Engine.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);

		public void CancelInvoke() => Engine.CancelInvoke(this, null);

		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void StopCoroutine(System.Collections.IEnumerator routine) => Engine.StopCoroutine(routine);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		/// <summary>
		/// This is the same as the local angles here and ignores parents, while in Unity
		/// eulerAngles is the world rotation.
		/// </summary>
		public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }

		/// <summary>World position: the parent's position plus localPosition.</summary>
		public Vector3 position
		{
			// This ignores the parents' rotation and scale, which Unity applies to localPosition.
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent { get => parentTransform; set => SetParent(value); }

		public void SetParent(Transform newParent) => SetParent(newParent, true);

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			Adopt(newParent);
			if (worldPositionStays)
				position = world;
			Engine.Refresh(gameObject);
		}

		internal void Adopt(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public void SetAsFirstSibling()
		{
			parentTransform?.children.Remove(this);
			parentTransform?.children.Insert(0, this);
		}

		public void SetAsLastSibling()
		{
			parentTransform?.children.Remove(this);
			parentTransform?.children.Add(this);
		}
	}

	public class RectTransform : Transform { }
}
