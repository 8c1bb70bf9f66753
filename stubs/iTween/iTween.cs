// A small working replacement of iTween (not iTween's code): MoveTo, RotateTo, RotateBy, ScaleTo and
// Stop, with the hashtable keys the game passes. Each tween is a component on the tweened object, driven
// by the engine's frames; every ease follows one plain linear curve.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInBack, easeOutBack, easeInOutBack, easeOutQuint, easeOutBounce, easeOutElastic, easeSpring, punch }

	public enum LoopType { none, loop, pingPong }

	static readonly List<iTween> tweens = new List<iTween>();

	string kind;
	Hashtable args;
	float startTime, duration;
	bool running;
	Vector3 from, to;

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);

	/// <summary>Absolute angles in degrees.</summary>
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);

	/// <summary>Whole turns: 1 is 360 degrees.</summary>
	public static void RotateBy(GameObject target, Hashtable args) => Launch(target, "rotateBy", args);

	public static void RotateBy(GameObject target, Vector3 amount, float time)
		=> RotateBy(target, new Hashtable { { "x", amount.x }, { "y", amount.y }, { "z", amount.z }, { "time", time } });

	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
		=> ScaleTo(target, new Hashtable { { "scale", scale }, { "time", time } });

	/// <summary>Ends every tween with no callback.</summary>
	public static void Stop()
	{
		foreach (iTween t in tweens.ToArray())
			t.End();
	}

	/// <summary>Ends the object's own tweens with no callback.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in tweens.ToArray())
			if (t.gameObject == target)
				t.End();
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = Number("time", 1f, args);
		t.startTime = Time.time + Number("delay", 0f, args);
		tweens.Add(t);
	}

	static float Number(string key, float otherwise, Hashtable args) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	void End()
	{
		tweens.Remove(this);
		Destroy(this);
	}

	Vector3 Current() => kind == "move" ? transform.position : kind == "scale" ? transform.localScale : transform.eulerAngles;

	void Apply(Vector3 value)
	{
		if (kind == "move")
			transform.position = value;
		else if (kind == "scale")
			transform.localScale = value;
		else
			transform.eulerAngles = value;
	}

	/// <summary>The start value is read when the delay ends.</summary>
	void Begin()
	{
		running = true;
		from = Current();
		if (kind == "scale" && args.ContainsKey("scale"))
			to = (Vector3)args["scale"];
		else if (kind == "rotateBy")
			to = from + new Vector3(Number("x", 0f, args), Number("y", 0f, args), Number("z", 0f, args)) * 360f;
		else
			to = new Vector3(Number("x", from.x, args), Number("y", from.y, args), Number("z", from.z, args));
	}

	void Update()
	{
		if (Time.time < startTime - 1e-4f)
			return;
		if (!running)
			Begin();
		float progress = duration <= 0f ? 1f : (Time.time - startTime) / duration;
		if (progress < 1f)
		{
			Apply(Vector3.Lerp(from, to, progress));
			return;
		}
		LoopType loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		if (loop == LoopType.none)
		{
			Apply(to);
			End();
			if (args["oncomplete"] is string method)
			{
				GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
				if (target)
					foreach (Component c in target.components.ToArray())
						if (c is MonoBehaviour)
							Engine.Call(c, method, args["oncompleteparams"], args.ContainsKey("oncompleteparams"));
			}
			return;
		}
		startTime += duration;
		if (loop == LoopType.pingPong)
		{
			Apply(to);
			(from, to) = (to, from);
		}
		else
			Apply(from);
	}
}
