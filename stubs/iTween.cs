// Stand-in for iTween, the tweening add-on: a working tweener on the stand-in engine's game time,
// frame by frame, with only the calls and arguments that the scripts use. Transitions stay linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float waited, elapsed;
	bool running;
	Vector3 from;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Moves to a world position; only the axes given ("x", "y", "z") move.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

	/// <summary>
	/// Turns to the euler angles of "rotation", each angle the shorter way round.
	/// </summary>
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

	/// <summary>
	/// Hands each frame's value between "from" and "to" to the "onupdate" method.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Number(string key)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : 0;
	}

	GameObject Target(string key)
	{
		return args.Contains(key) ? (GameObject)args[key] : gameObject;
	}

	static float Turn(float from, float to, float t)
	{
		float shorterWay = ((to - from) % 360 + 540) % 360 - 180;
		return t < 1 ? from + shorterWay * t : to;
	}

	void Update()
	{
		if (!running)
		{
			waited += Engine.frameSeconds;
			if (waited < Number("delay") - 0.0001f) return;
			// Once its delay is over, a tween replaces the one of its kind still running on the object.
			gameObject.components.RemoveAll(c => c is iTween && ((iTween)c).running && ((iTween)c).kind == kind);
			running = true;
			from = kind == "move" ? transform.position : transform.eulerAngles;
		}
		elapsed += Engine.frameSeconds;
		float t = Math.Min(elapsed / Number("time"), 1);
		if (t > 0.9999f) t = 1;
		object value = kind == "value" ? (object)(Number("from") + (Number("to") - Number("from")) * t) : null;
		if (kind == "move")
		{
			Vector3 position = transform.position;
			if (args.Contains("x")) position.x = from.x + (Number("x") - from.x) * t;
			if (args.Contains("y")) position.y = from.y + (Number("y") - from.y) * t;
			if (args.Contains("z")) position.z = from.z + (Number("z") - from.z) * t;
			transform.position = position;
		}
		else if (kind == "rotate")
		{
			Vector3 to = (Vector3)args["rotation"];
			transform.eulerAngles = new Vector3(Turn(from.x, to.x, t), Turn(from.y, to.y, t), Turn(from.z, to.z, t));
		}
		if (args.Contains("onupdate")) Target("onupdatetarget").SendMessage((string)args["onupdate"], value);
		if (t < 1) return;
		gameObject.components.Remove(this);
		if (args.Contains("oncomplete")) Target("oncompletetarget").SendMessage((string)args["oncomplete"]);
	}
}
