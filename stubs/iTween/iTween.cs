// Stand-in for the iTween plugin: a small working tween runner (linear easing for every ease type).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInSine,
		easeInOutSine,
		easeInCubic,
		easeOutCubic,
		easeOutQuad,
		easeInBack,
		easeOutBack,
		easeInOutBack
	}

	public enum LoopType
	{
		none,
		loop
	}

	enum Mode
	{
		MoveTo,
		MoveBy,
		ScaleTo,
		ScaleAdd,
		ScaleFrom,
		ShakeScale,
		RotateTo,
		RotateBy,
		RotateAdd,
		FadeTo,
		ColorTo
	}

	Mode mode;
	Hashtable args;
	float time;
	float delay;
	float elapsed;
	bool isLocal;
	bool ignoreTimeScale;
	LoopType loopType;
	bool started;
	bool done;
	Vector3 from;
	Vector3 to;
	Vector3[] path;
	Renderer[] renderers;
	Color[] fromColors;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Mode.MoveTo);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Mode.MoveBy);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Mode.ScaleTo);
	}

	public static void ScaleAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, Mode.ScaleAdd);
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, Mode.ScaleFrom);
	}

	public static void ShakeScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), Mode.ShakeScale);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Mode.RotateTo);
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, Mode.RotateBy);
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, Mode.RotateAdd);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Mode.FadeTo);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, Hash("alpha", alpha, "time", time), Mode.FadeTo);
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Mode.ColorTo);
	}

	public static void Stop(GameObject target)
	{
		// Tweens on children are stopped too, unlike iTween's Stop(GameObject), which stops only
		// the tweens on the target itself.
		foreach (iTween tween in target.GetComponentsInChildren<iTween>(true))
		{
			tween.End();
		}
	}

	public static int Count(GameObject target)
	{
		return On(target).Count;
	}

	static void Launch(GameObject target, Hashtable args, Mode mode)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.mode = mode;
		tween.args = new Hashtable();
		foreach (DictionaryEntry entry in args)
		{
			tween.args[((string)entry.Key).ToLowerInvariant()] = entry.Value;
		}
		tween.time = tween.Float("time", 1f);
		tween.delay = tween.Float("delay", 0f);
		tween.isLocal = tween.Bool("islocal", false);
		tween.ignoreTimeScale = tween.Bool("ignoretimescale", false);
		tween.loopType = LoopType.none;
		if (tween.args["looptype"] is LoopType)
		{
			tween.loopType = (LoopType)tween.args["looptype"];
		}
	}

	static List<iTween> On(GameObject target)
	{
		List<iTween> tweens = new List<iTween>();
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (!tween.done)
			{
				tweens.Add(tween);
			}
		}
		return tweens;
	}

	float Float(string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	bool Bool(string key, bool fallback)
	{
		return args.Contains(key) ? (bool)args[key] : fallback;
	}

	Vector3 Components(string key, Vector3 current)
	{
		if (args.Contains(key))
		{
			return (Vector3)args[key];
		}
		return new Vector3(Float("x", current.x), Float("y", current.y), Float("z", current.z));
	}

	int Group()
	{
		switch (mode)
		{
			case Mode.MoveTo:
			case Mode.MoveBy:
				return 0;
			case Mode.ScaleTo:
			case Mode.ScaleAdd:
			case Mode.ScaleFrom:
			case Mode.ShakeScale:
				return 1;
			case Mode.RotateTo:
			case Mode.RotateBy:
			case Mode.RotateAdd:
				return 2;
			default:
				return 3;
		}
	}

	void Update()
	{
		if (done)
		{
			return;
		}
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		if (!started)
		{
			Begin();
		}
		float t = time > 0f ? (elapsed - delay) / time : 1f;
		if (t < 1f)
		{
			Apply(t);
			return;
		}
		Apply(1f);
		if (loopType == LoopType.none || time <= 0f)
		{
			Complete();
			return;
		}
		elapsed = delay + (elapsed - delay) % time;
	}

	void Begin()
	{
		started = true;
		foreach (iTween other in On(gameObject))
		{
			if (other != this && other.started && other.Group() == Group())
			{
				other.End();
			}
		}
		switch (mode)
		{
			case Mode.MoveTo:
				from = isLocal ? transform.localPosition : transform.position;
				if (args.Contains("path"))
				{
					Transform[] points = (Transform[])args["path"];
					List<Vector3> positions = new List<Vector3>();
					if (Bool("movetopath", true))
					{
						positions.Add(transform.position);
					}
					foreach (Transform point in points)
					{
						positions.Add(point.position);
					}
					path = positions.ToArray();
				}
				else
				{
					to = Components("position", from);
				}
				break;
			case Mode.MoveBy:
				from = transform.localPosition;
				to = from + Components("amount", Vector3.zero);
				break;
			case Mode.ScaleTo:
				from = transform.localScale;
				to = Components("scale", from);
				break;
			case Mode.ScaleAdd:
				from = transform.localScale;
				to = from + Components("amount", Vector3.zero);
				break;
			case Mode.ScaleFrom:
				to = transform.localScale;
				from = Components("scale", to);
				break;
			case Mode.ShakeScale:
				from = transform.localScale;
				to = Components("amount", Vector3.zero);
				break;
			case Mode.RotateTo:
				from = isLocal ? transform.localEulerAngles : transform.eulerAngles;
				to = Components("rotation", from);
				to = new Vector3(from.x + Turn(from.x, to.x), from.y + Turn(from.y, to.y), from.z + Turn(from.z, to.z));
				break;
			case Mode.RotateBy:
				from = isLocal ? transform.localEulerAngles : transform.eulerAngles;
				to = from + Components("amount", Vector3.zero) * 360f;
				break;
			case Mode.RotateAdd:
				from = isLocal ? transform.localEulerAngles : transform.eulerAngles;
				to = from + Components("amount", Vector3.zero);
				break;
			default:
				renderers = GetComponentsInChildren<Renderer>();
				fromColors = new Color[renderers.Length];
				for (int i = 0; i < renderers.Length; i++)
				{
					fromColors[i] = renderers[i].material.color;
				}
				break;
		}
	}

	static float Turn(float from, float to)
	{
		return ((to - from) % 360f + 540f) % 360f - 180f;
	}

	void Apply(float p)
	{
		switch (mode)
		{
			case Mode.MoveTo:
				if (path != null)
				{
					transform.position = AlongPath(p);
				}
				else if (isLocal)
				{
					transform.localPosition = Lerp(from, to, p);
				}
				else
				{
					transform.position = Lerp(from, to, p);
				}
				break;
			case Mode.MoveBy:
				transform.localPosition = Lerp(from, to, p);
				break;
			case Mode.ScaleTo:
			case Mode.ScaleAdd:
			case Mode.ScaleFrom:
				transform.localScale = Lerp(from, to, p);
				break;
			case Mode.ShakeScale:
				// A decaying sine with four full swings over the tween, where iTween shakes by
				// random offsets within the amount.
				transform.localScale = from + to * ((1f - p) * (float)Math.Sin(p * Math.PI * 8.0));
				break;
			case Mode.RotateTo:
			case Mode.RotateBy:
			case Mode.RotateAdd:
				if (isLocal)
				{
					transform.localEulerAngles = Lerp(from, to, p);
				}
				else
				{
					transform.eulerAngles = Lerp(from, to, p);
				}
				break;
			case Mode.FadeTo:
				float alpha = Float("alpha", 0f);
				for (int i = 0; i < renderers.Length; i++)
				{
					Color c = fromColors[i];
					renderers[i].material.color = new Color(c.r, c.g, c.b, c.a + (alpha - c.a) * p);
				}
				break;
			case Mode.ColorTo:
				Color target = (Color)args["color"];
				for (int i = 0; i < renderers.Length; i++)
				{
					Color c = fromColors[i];
					renderers[i].material.color = new Color(c.r + (target.r - c.r) * p, c.g + (target.g - c.g) * p, c.b + (target.b - c.b) * p, c.a + (target.a - c.a) * p);
				}
				break;
		}
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float p)
	{
		return a + (b - a) * p;
	}

	/// <summary>
	/// Straight segments join the points, unlike iTween's curved path through them; with three
	/// points and p = 0.75, f = 1.5 and i = 1, giving the midpoint of the second segment.
	/// </summary>
	Vector3 AlongPath(float p)
	{
		int segments = path.Length - 1;
		if (segments < 1)
		{
			return path[0];
		}
		float f = p * segments;
		int i = Math.Min((int)f, segments - 1);
		return Lerp(path[i], path[i + 1], f - i);
	}

	void Complete()
	{
		End();
		if (args.Contains("oncomplete"))
		{
			GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			if (args.Contains("oncompleteparams"))
			{
				receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void End()
	{
		done = true;
		Destroy(this);
	}
}
