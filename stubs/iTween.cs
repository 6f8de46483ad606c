// Stand-in for iTween, the tweening library: a small working replacement with the tweens that the
// scripts use. Each tween is a component on the object it moves and advances in the engine's frame
// loop; onupdate and oncomplete are sent with SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInExpo, easeOutExpo, easeInOutExpo, easeOutBack }
	
	string kind;
	
	Hashtable args;
	
	float time, delay, elapsed;
	
	bool isStarted, isRunning;
	
	Vector3 from, to;
	
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}
	
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args, false);
	}
	
	/// <summary>
	/// Puts the object at the given position at once and tweens it back to where it was.
	/// </summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Launch(target, "move", args, true);
	}
	
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args, false);
	}
	
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args, true);
	}
	
	/// <summary>
	/// Sends onupdate each frame with the value between "from" and "to".
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, "value", args, false);
	}
	
	public static void Stop(GameObject target, bool includeChildren)
	{
		End(target, null, includeChildren);
	}
	
	/// <summary>
	/// Ends the object's tweens, of one kind only if kind is given; with the kind, only those that
	/// run already: a tween that starts to run ends the one it takes over from.
	/// </summary>
	static void End(GameObject target, string kind, bool includeChildren)
	{
		foreach(Component component in target.components.ToArray())
		{
			iTween tween = component as iTween;
			if(tween != null && (kind == null || tween.kind == kind && tween.isRunning))
			{
				Destroy(tween);
			}
		}
		if(includeChildren)
		{
			foreach(Transform child in target.transform.children)
			{
				End(child.gameObject, kind, true);
			}
		}
	}
	
	static void Launch(GameObject target, string kind, Hashtable args, bool isFrom)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = tween.Number("time", 1f);
		tween.delay = tween.Number("delay", 0f);
		if(kind == "value")
		{
			tween.from = new Vector3(tween.Number("from", 0f), 0, 0);
			tween.to = new Vector3(tween.Number("to", 0f), 0, 0);
			tween.isStarted = true;
		}
		else if(isFrom)
		{
			tween.to = tween.Current;
			tween.from = tween.Given(tween.to);
			tween.Current = tween.from;
			tween.isStarted = true;
		}
	}
	
	Vector3 Current
	{
		get { return kind == "move" ? transform.localPosition : transform.localScale; }
		set
		{
			if(kind == "move")
			{
				transform.localPosition = value;
			}
			else
			{
				transform.localScale = value;
			}
		}
	}
	
	/// <summary>
	/// The point with the axes that args gives, and the others of basis.
	/// </summary>
	Vector3 Given(Vector3 basis)
	{
		return new Vector3(Number("x", basis.x), Number("y", basis.y), Number("z", basis.z));
	}
	
	/// <summary>
	/// A number of args, boxed as int or float.
	/// </summary>
	float Number(string key, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}
	
	void Update()
	{
		elapsed += Time.deltaTime;
		if(elapsed < delay)
		{
			return;
		}
		if(!isRunning)
		{
			End(gameObject, kind, false);
			isRunning = true;
		}
		if(!isStarted)
		{
			from = Current;
			to = Given(from);
			isStarted = true;
		}
		float t = time > 0 ? Math.Min(1f, (elapsed - delay) / time) : 1f;
		Vector3 now = from + (to - from) * Ease((EaseType)(args["easetype"] ?? EaseType.easeOutExpo), t);
		if(kind == "value")
		{
			Send("onupdate", now.x);
		}
		else
		{
			Current = now;
		}
		if(t >= 1f)
		{
			Destroy(this);
			Send("oncomplete", null);
		}
	}
	
	void Send(string message, object value)
	{
		if(args.Contains(message))
		{
			GameObject target = args[message + "target"] as GameObject ?? gameObject;
			target.SendMessage((string)args[message], value);
		}
	}
	
	static float Ease(EaseType ease, float t)
	{
		switch(ease)
		{
		case EaseType.easeInExpo:
			return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
		case EaseType.easeOutExpo:
			return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		case EaseType.easeInOutExpo:
			if(t <= 0 || t >= 1)
			{
				return t <= 0 ? 0 : 1;
			}
			return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
		case EaseType.easeOutBack:
			float s = 1.70158f, u = t - 1;
			return u * u * ((s + 1) * u + s) + 1;
		default:
			return t;
		}
	}
}
