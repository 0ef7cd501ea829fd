// Stand-in for the iTween tweening library: the calls src/ makes, written from those callers. Tweens
// run on the engine's scaled game time and take their start value when their delay is over.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween {

	/// <summary>
	/// Only these eases exist in this stub, while iTween's EaseType has many more; LoopType here
	/// also lacks iTween's pingPong.
	/// </summary>
	public enum EaseType {
		easeOutExpo,
		easeInExpo,
		easeInCirc,
		easeOutBounce,
		linear,
		easeOutBack,
		easeInBack,
		easeInSine
	}

	public enum LoopType {
		none,
		loop
	}

	internal static List<iTween> tweens = new List<iTween>();

	GameObject target;
	Hashtable args;
	string kind;
	float time, elapsed;
	bool begun;
	Vector3 from, to;

	iTween(string kind, GameObject target, Hashtable args) {
		this.kind = kind;
		this.target = target;
		this.args = args;
		time = Number("time", 1f);
		elapsed = -Number("delay", 0f);
		tweens.Add(this);
	}

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		new iTween("MoveTo", target, args);
	}

	public static void MoveBy(GameObject target, Hashtable args) {
		new iTween("MoveBy", target, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		new iTween("ScaleTo", target, args);
	}

	public static void PunchScale(GameObject target, Hashtable args) {
		new iTween("PunchScale", target, args);
	}

	public static void ValueTo(GameObject target, Hashtable args) {
		new iTween("ValueTo", target, args);
	}

	// Ends the object's tweens without their oncomplete.
	public static void Stop(GameObject target) {
		tweens.RemoveAll(t => t.target == target);
	}

	// One frame of every tween; a tween ends with its object and waits while it is inactive.
	internal static void Advance() {
		foreach (var t in tweens.ToArray()) {
			if (t.target.destroyed) {
				tweens.Remove(t);
			} else if (t.target.active && tweens.Contains(t)) {
				t.Run();
			}
		}
	}

	void Run() {
		elapsed += Time.deltaTime;
		if (elapsed < 0f) {
			return;
		}
		if (!begun) {
			begun = true;
			Begin();
		}
		bool done = elapsed >= time - 1e-4f;
		Apply(done ? 1f : elapsed / time);
		if (!done) {
			return;
		}
		if (args["looptype"] is LoopType loop && loop == LoopType.loop) {
			elapsed = 0f;
			return;
		}
		tweens.Remove(this);
		if (args["oncomplete"] is string method) {
			(args["oncompletetarget"] as GameObject ?? target).SendMessage(method);
		}
	}

	void Begin() {
		var transform = target.transform;
		switch (kind) {
		case "MoveTo":
			from = transform.position;
			// Only x and y are read and z is kept; iTween's MoveTo also takes z and keys such as
			// position and islocal, which this stub ignores.
			to = new Vector3(Number("x", from.x), Number("y", from.y), from.z);
			break;
		case "MoveBy":
			from = transform.position;
			to = new Vector3(from.x + Number("x", 0f), from.y + Number("y", 0f), from.z);
			break;
		case "ScaleTo":
			from = transform.localScale;
			to = new Vector3(Number("x", from.x), Number("y", from.y), from.z);
			break;
		case "PunchScale":
			from = transform.localScale;
			to = new Vector3(Number("x", 0f), Number("y", 0f), 0f);
			break;
		case "ValueTo":
			from = new Vector3(Number("from", 0f), 0f, 0f);
			to = new Vector3(Number("to", 0f), 0f, 0f);
			break;
		}
	}

	void Apply(float progress) {
		var transform = target.transform;
		float e = Ease(progress);
		switch (kind) {
		case "MoveTo":
		case "MoveBy":
			transform.position = Lerp(e);
			break;
		case "ScaleTo":
			transform.localScale = Lerp(e);
			break;
		case "PunchScale":
			// A shake that dies away and ends where it began.
			float shake = (float)(Math.Sin(progress * Math.PI * 4) * (1 - progress));
			transform.localScale = new Vector3(from.x + to.x * shake, from.y + to.y * shake, from.z);
			break;
		case "ValueTo":
			// The value keeps the type of "from": whole numbers for an int, else a float.
			(args["onupdatetarget"] as GameObject ?? target).SendMessage((string)args["onupdate"], args["from"] is int ? (object)(int)Lerp(e).x : Lerp(e).x);
			break;
		}
	}

	Vector3 Lerp(float e) {
		return new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
	}

	float Number(string key, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	float Ease(float t) {
		var ease = args["easetype"];
		var type = ease is string name ? Enum.Parse<EaseType>(name) : ease is EaseType given ? given : EaseType.easeOutExpo;
		const float s = 1.70158f;
		switch (type) {
		case EaseType.linear:
			return t;
		case EaseType.easeInExpo:
			return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
		case EaseType.easeInCirc:
			return 1f - (float)Math.Sqrt(1 - t * t);
		case EaseType.easeInSine:
			return 1f - (float)Math.Cos(t * Math.PI / 2);
		case EaseType.easeInBack:
			return t * t * ((s + 1) * t - s);
		case EaseType.easeOutBack:
			t -= 1f;
			return t * t * ((s + 1) * t + s) + 1f;
		case EaseType.easeOutBounce:
			return Bounce(t);
		default:
			return t == 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
		}
	}

	// Falls in and bounces three times, each bounce lower.
	static float Bounce(float t) {
		const float k = 7.5625f;
		if (t < 1f / 2.75f) {
			return k * t * t;
		}
		if (t < 2f / 2.75f) {
			t -= 1.5f / 2.75f;
			return k * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f) {
			t -= 2.25f / 2.75f;
			return k * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}
}
