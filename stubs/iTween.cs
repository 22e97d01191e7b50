// Stand-in for iTween: each tween is an iTween component on the tweened object that eases its
// position or scale in Update and sends onstart/oncomplete with SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>iTween's default is easeOutExpo.</summary>
	public enum EaseType { easeOutExpo, easeOutBack, easeOutElastic }

	Hashtable args;
	bool scale, isLocal, ignoreTimeScale, running, hasEnd;
	float time, percentage;
	EaseType easeType;
	Vector3 start, end;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) table.Add(args[i], args[i + 1]);
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false, false); }

	/// <summary>Jumps to the given position at once and tweens back to the current one.</summary>
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, false, true); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true, false); }

	/// <summary>Jumps to the given scale at once and tweens back to the current one.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, true, true); }

	/// <summary>Stops every tween on the object where it is, without oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
	}

	/// <summary>A new tween replaces a move or scale tween of the same kind on the object.</summary>
	static void Launch(GameObject target, Hashtable args, bool scale, bool from)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.scale == scale) old.Dispose();
		}
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		if (from)
		{
			tween.end = tween.Current();
			tween.hasEnd = true;
			tween.Apply(tween.Target(tween.end));
		}
	}

	void Update()
	{
		if (!running)
		{
			running = true;
			start = Current();
			if (!hasEnd) end = Target(start);
			Callback("onstart");
		}
		if (percentage < 1f)
		{
			Apply(start + (end - start) * Curve(percentage));
			float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			percentage += time > 0f ? dt / time : 1f;
			return;
		}
		Apply(end);
		Dispose();
		Callback("oncomplete");
	}

	void Dispose()
	{
		enabled = false;
		Destroy(this);
	}

	void Callback(string key)
	{
		if (!args.Contains(key)) return;
		GameObject receiver = args.Contains(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		receiver.SendMessage((string)args[key]);
	}

	Vector3 Current()
	{
		return scale ? transform.localScale : isLocal ? transform.localPosition : transform.position;
	}

	void Apply(Vector3 value)
	{
		if (scale) transform.localScale = value;
		else if (isLocal) transform.localPosition = value;
		else transform.position = value;
	}

	/// <summary>The "position" or "scale" value, then "x", "y" over it; missing parts keep current.</summary>
	Vector3 Target(Vector3 current)
	{
		string key = scale ? "scale" : "position";
		Vector3 v = args.Contains(key) ? (Vector3)args[key] : current;
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		return v;
	}

	/// <summary>iTween's (Penner's) curves for a change from 0 to 1.</summary>
	float Curve(float t)
	{
		switch (easeType)
		{
			case EaseType.easeOutBack:
				t -= 1f;
				return t * t * (2.70158f * t + 1.70158f) + 1f;
			case EaseType.easeOutElastic:
				if (t <= 0f) return 0f;
				if (t >= 1f) return 1f;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
			default:
				return 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}
