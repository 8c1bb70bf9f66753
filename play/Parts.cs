using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the blank placeholder parts that Unity's scene and prefab files would hold, and wires their
/// Buttons and ApplicatorListeners to the views as the Inspector would have.
/// </summary>
public static class Parts
{
	/// <summary>A part: a game object with a RectTransform and a blank Image.</summary>
	public static GameObject Part(string name, Transform parent, bool active = true)
	{
		GameObject part = new GameObject(name);
		part.AddComponent<Image>();
		if (parent != null)
			part.transform.SetParent(parent, false);
		part.SetActive(active);
		return part;
	}

	public static GameObject Part(string name, GameObject parent, bool active = true) => Part(name, parent.transform, active);

	/// <summary>A screen prefab: a root with a Canvas and the view, whose fields get placeholder parts.</summary>
	public static T Screen<T>(string name, params (string field, int count)[] lists) where T : MonoBehaviour
	{
		GameObject root = new GameObject(name);
		root.AddComponent<Canvas>();
		T view = root.AddComponent<T>();
		Fill(view, root.transform, lists);
		return view;
	}

	/// <summary>
	/// Gives each field of the view that is still empty a part named after it: game objects, images,
	/// rect transforms, sprites and text; lists and arrays get the count named in lists, parts named
	/// after the field with their index.
	/// </summary>
	public static void Fill(MonoBehaviour view, Transform parent, params (string field, int count)[] lists)
	{
		foreach (FieldInfo f in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			if (f.GetValue(view) != null)
				continue;
			Type t = f.FieldType;
			int count = Array.Find(lists, l => l.field == f.Name).count;
			if (t.IsArray)
			{
				Array a = Array.CreateInstance(t.GetElementType(), count);
				for (int i = 0; i < count; i++)
					a.SetValue(Make(t.GetElementType(), f.Name + i, parent), i);
				f.SetValue(view, a);
			}
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				for (int i = 0; i < count; i++)
					l.Add(Make(t.GetGenericArguments()[0], f.Name + i, parent));
				f.SetValue(view, l);
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
				f.SetValue(view, Make(t, f.Name, parent));
		}
	}

	static object Make(Type t, string name, Transform parent)
	{
		if (t == typeof(Sprite))
			return new Sprite { name = name };
		if (t == typeof(AudioClip))
			return new AudioClip { name = name };
		GameObject part = Part(name, parent);
		if (t == typeof(GameObject))
			return part;
		if (typeof(Transform).IsAssignableFrom(t))
			return part.transform;
		return (object)part.GetComponent(t) ?? part.AddComponent(t);
	}

	/// <summary>An event that calls the view's method, with an argument when one is given.</summary>
	public static Button.ButtonClickedEvent Calls(MonoBehaviour view, string method, object argument = null)
	{
		Button.ButtonClickedEvent e = new Button.ButtonClickedEvent();
		e.AddPersistentListener(view, method, argument);
		return e;
	}

	public static Button Button(GameObject part, MonoBehaviour view, string method, object argument = null, bool enabled = true)
	{
		Button b = part.AddComponent<Button>();
		b.onClick = Calls(view, method, argument);
		b.enabled = enabled;
		return b;
	}

	public static BoxCollider2D Collider(GameObject part, bool enabled = true, string tag = null)
	{
		BoxCollider2D c = part.AddComponent<BoxCollider2D>();
		c.enabled = enabled;
		if (tag != null)
			part.tag = tag;
		return c;
	}

	/// <summary>A draggable tool: tag, collider and ApplicatorListener; the listener starts as given.</summary>
	public static ApplicatorListener Listener(GameObject part, string tag, bool enabled = false, bool colliderEnabled = true)
	{
		Collider(part, colliderEnabled, tag);
		ApplicatorListener l = part.AddComponent<ApplicatorListener>();
		l.enabled = enabled;
		return l;
	}

	public static GameObject At(this GameObject part, float x, float y)
	{
		part.transform.localPosition = new Vector3(x, y, 0f);
		return part;
	}
}
