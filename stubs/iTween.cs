// Replacement for the iTween tween library, written from its callers in this game: Hash, MoveTo,
// MoveFrom, ScaleTo and ValueTo with the eases they name. A tween is a component on its target, so it
// advances with the engine's frames on scaled time and stops while its object is inactive.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce, easeOutQuint, easeInBack, easeInQuint }

	string kind;
	Hashtable args;
	float elapsed;
	bool begun, fixedTarget;
	Vector3 from, to;

	/// <summary>Pairs of key and value; keys are read in either case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move");

	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale");

	/// <summary>Sends the value from "from" to "to" to the "onupdate" method of the target every frame.</summary>
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, "value");

	/// <summary>Puts the target at the given values at once and tweens it back to where it stood.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		var tween = Launch(target, args, "move");
		tween.to = tween.Current;
		tween.fixedTarget = true;
		tween.Apply(tween.Given(tween.to));
	}

	static iTween Launch(GameObject target, Hashtable args, string kind)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		return tween;
	}

	float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	Vector3 Given(Vector3 value) => new Vector3(Number("x", value.x), Number("y", value.y), Number("z", value.z));

	bool IsLocal => args.ContainsKey("islocal") && (bool)args["islocal"];

	Vector3 Current => kind == "scale" ? transform.localScale : IsLocal ? transform.localPosition : transform.position;

	void Apply(Vector3 value)
	{
		if (kind == "value") gameObject.SendMessage((string)args["onupdate"], value.x);
		else if (kind == "scale") transform.localScale = value;
		else if (IsLocal) transform.localPosition = value;
		else transform.position = value;
	}

	void Update()
	{
		float delay = Number("delay", 0), time = Number("time", 1);
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = kind == "value" ? new Vector3(Number("from", 0), 0, 0) : Current;
			if (!fixedTarget) to = kind == "value" ? new Vector3(Number("to", 0), 0, 0) : Given(from);
		}
		float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		Apply(t < 1 ? from + (to - from) * Ease(t) : to);
		if (t >= 1) gameObject.components.Remove(this);
	}

	/// <summary>The usual curves; a tween that names none runs linear.</summary>
	float Ease(float t) => (args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear) switch
	{
		EaseType.easeOutQuint => 1 - MathF.Pow(1 - t, 5),
		EaseType.easeInQuint => MathF.Pow(t, 5),
		EaseType.easeInBack => t * t * (2.70158f * t - 1.70158f),
		EaseType.easeOutBounce => Bounce(t),
		_ => t
	};

	static float Bounce(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + .75f;
		if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + .9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + .984375f;
	}
}
