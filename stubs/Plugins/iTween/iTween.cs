// Stand-in for iTween: each tween is a component on its object, advancing in Update after its delay, then sending oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine, easeInCubic, easeInOutCubic, easeOutExpo, easeInCirc, easeOutBounce }

	static readonly List<iTween> running = new List<iTween>();

	string type;
	Hashtable args;
	float time, delay, elapsed;
	EaseType ease;
	bool started;
	Vector3 from, to;
	Vector3[] path;
	float fromValue, toValue;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An unpaired last argument is simply dropped here, whereas iTween's Hash logs an error
		// and returns null when it is given an odd number of arguments.
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }

	// jumps to the given scale now and tweens back to the current one
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 current = target.transform.localScale;
		target.transform.localScale = Axes(args, current, "scale");
		iTween tw = Launch(target, "scale", args);
		tw.to = current;
	}

	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, "shake", args); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	public static void Stop()
	{
		foreach (iTween tw in running.ToArray())
			tw.End();
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tw in running.ToArray())
			if (tw.gameObject == target) tw.End();
	}

	public static void HostReset()
	{
		// iTween itself has no such method. It empties the shared list of running tweens and the
		// registered paths, but any tween components already on objects stay in place and keep
		// updating.
		running.Clear();
		iTweenPath.paths.Clear();
	}

	static iTween Launch(GameObject target, string type, Hashtable args)
	{
		foreach (iTween old in running.ToArray())
			if (old.gameObject == target && old.type == type) old.End();
		iTween tw = target.AddComponent<iTween>();
		tw.type = type;
		tw.args = args;
		tw.time = Number(args, "time", 1);
		tw.delay = Number(args, "delay", 0);
		tw.ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		if (type == "scale") tw.to = Axes(args, target.transform.localScale, "scale");
		running.Add(tw);
		return tw;
	}

	static float Number(Hashtable args, string key, float dflt)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : dflt;
	}

	// the vector under key, or v with the axes given as x, y, z
	static Vector3 Axes(Hashtable args, Vector3 v, string key)
	{
		if (args[key] is Vector3) return (Vector3)args[key];
		return new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));
	}

	void End()
	{
		running.Remove(this);
		enabled = false;
		Destroy(this);
	}

	void Begin()
	{
		started = true;
		Transform t = transform;
		if (type == "move")
		{
			from = t.position;
			if (args["path"] is Vector3[])
			{
				List<Vector3> nodes = new List<Vector3>((Vector3[])args["path"]);
				if (nodes.Count == 0 || nodes[0] != from) nodes.Insert(0, from);
				path = nodes.ToArray();
			}
			else to = Axes(args, from, "position");
		}
		else if (type == "scale" || type == "shake") from = t.localScale;
		else if (type == "fade")
		{
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			fromValue = sr != null ? sr.color.a : 1;
			toValue = Number(args, "alpha", 0);
		}
		else if (type == "value")
		{
			fromValue = Number(args, "from", 0);
			toValue = Number(args, "to", 0);
		}
	}

	void Update()
	{
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
		}
		if (!started) Begin();
		elapsed += Time.deltaTime;
		float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		Apply(p, Ease(ease, p));
		if (p < 1) return;
		End();
		if (args["oncomplete"] is string)
		{
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage((string)args["oncomplete"]);
		}
	}

	void Apply(float p, float e)
	{
		Transform t = transform;
		if (type == "move") t.position = path != null ? Along(path, e) : from + (to - from) * e;
		else if (type == "scale") t.localScale = from + (to - from) * e;
		else if (type == "shake")
		{
			Vector3 amount = Axes(args, Vector3.zero, "amount") * (1 - p);
			t.localScale = from + new Vector3(amount.x * Sign(), amount.y * Sign(), amount.z * Sign());
		}
		else if (type == "fade")
		{
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			if (sr == null) return;
			Color c = sr.color;
			c.a = fromValue + (toValue - fromValue) * e;
			sr.color = c;
		}
		else if (type == "value")
		{
			GameObject target = args["onupdatetarget"] as GameObject ?? gameObject;
			if (args["onupdate"] is string)
				target.SendMessage((string)args["onupdate"], fromValue + (toValue - fromValue) * e);
		}
	}

	static float Sign()
	{
		return UnityEngine.Random.Range(-1f, 1f);
	}

	// the point at fraction e of the path's length
	static Vector3 Along(Vector3[] nodes, float e)
	{
		// The nodes are joined by straight segments, and e is spread over their total length.
		// iTween instead moves along a Catmull-Rom curve through the nodes.
		float total = 0;
		for (int i = 1; i < nodes.Length; i++) total += Length(nodes[i] - nodes[i - 1]);
		float d = e * total;
		for (int i = 1; i < nodes.Length; i++)
		{
			float len = Length(nodes[i] - nodes[i - 1]);
			if (d <= len && len > 0) return nodes[i - 1] + (nodes[i] - nodes[i - 1]) * (d / len);
			d -= len;
		}
		return nodes[nodes.Length - 1];
	}

	static float Length(Vector3 v)
	{
		return (float)Math.Sqrt(v.sqrMagnitude);
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeInOutSine: return (1 - (float)Math.Cos(t * Math.PI)) / 2;
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
			case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
			case EaseType.easeInCirc: return 1 - (float)Math.Sqrt(1 - t * t);
			case EaseType.easeOutBounce:
				const float n = 7.5625f, d = 2.75f;
				if (t < 1 / d) return n * t * t;
				if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
				if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
				t -= 2.625f / d;
				return n * t * t + 0.984375f;
			default: return t;
		}
	}
}
