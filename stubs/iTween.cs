// A small working replacement for iTween, the tweening library, with the calls the game makes:
// each tween is a component that moves, scales or rotates its object over game time and, at the end, sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds a component, replacing one of the same kind, that interpolates every frame, then
/// removes itself and sends any oncomplete message.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine }

	string type;
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;
	EaseType easeType;
	string oncomplete;
	GameObject oncompletetarget;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, "move", target.transform.position, position, time, EaseType.linear, null, null);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 position = target.transform.position;
		// The z key is ignored here, unlike iTween, which reads it.
		Vector3 to = new Vector3(args.Contains("x") ? Convert.ToSingle(args["x"]) : position.x, args.Contains("y") ? Convert.ToSingle(args["y"]) : position.y, position.z);
		// Defaults to linear ease; iTween defaults to easeOutExpo.
		Launch(target, "move", position, to, Convert.ToSingle(args["time"]), args.Contains("easeType") ? (EaseType)args["easeType"] : EaseType.linear, (string)args["oncomplete"], (GameObject)args["oncompletetarget"]);
	}

	public static void MoveBy(GameObject target, Vector3 amount, float time)
	{
		Launch(target, "move", target.transform.position, target.transform.position + amount, time, EaseType.linear, null, null);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, "scale", target.transform.localScale, scale, time, EaseType.linear, null, null);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, "rotate", target.transform.eulerAngles, rotation, time, EaseType.linear, null, null);
	}

	static void Launch(GameObject target, string type, Vector3 from, Vector3 to, float time, EaseType easeType, string oncomplete, GameObject oncompletetarget)
	{
		foreach (iTween running in target.GetComponents<iTween>())
			if (running.type == type)
				DestroyImmediate(running);
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.from = from;
		tween.to = to;
		tween.time = time;
		tween.easeType = easeType;
		tween.oncomplete = oncomplete;
		tween.oncompletetarget = oncompletetarget ?? target;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Lerp(0f, 1f, elapsed / time);
		if (easeType == EaseType.easeInSine)
			t = 1f - Mathf.Cos(t * Mathf.PI / 2f);
		Vector3 value = from + (to - from) * t;
		if (type == "move")
			transform.position = value;
		else if (type == "scale")
			transform.localScale = value;
		else
			transform.eulerAngles = value;
		if (elapsed >= time)
		{
			Destroy(this);
			if (oncomplete != null)
				oncompletetarget.SendMessage(oncomplete);
		}
	}
}
