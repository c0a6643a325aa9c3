// Stand-in for the iTween tween library, written from what the scripts call. A tween is a
// component on its object, driven by the engine's frames: it runs only while that object is
// active and goes with it. Callbacks go by SendMessage.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	string kind;
	Hashtable args;
	bool paused, begun;
	float elapsed, delay, time;
	Vector3 from, to;
	float valueFrom, valueTo;

	public static Hashtable Hash(params object[] args) {
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	/// <summary>ValueTo tweens run side by side; the other kinds replace the running one of their kind.</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	static void Launch(GameObject target, string kind, Hashtable args) {
		if (kind != "value")
			foreach (iTween t in Tweens(target).Where(t => t.kind == kind)) Destroy(t);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number(args, "delay", 0);
	}

	static iTween[] Tweens(GameObject go) { return go.components.OfType<iTween>().Where(t => !t.dying && !t.destroyed).ToArray(); }

	static float Number(Hashtable args, string key, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	public static void Pause(GameObject target) { foreach (iTween t in Tweens(target)) t.paused = true; }
	public static void Resume(GameObject target) { foreach (iTween t in Tweens(target)) t.paused = false; }
	/// <summary>Resumes every tween of the scene.</summary>
	public static void Resume() { foreach (GameObject go in GameObject.all.ToArray()) Resume(go); }
	public static void Stop(GameObject target) { foreach (iTween t in Tweens(target)) Destroy(t); }

	// Start values are read when the delay has passed; "speed" gives time = distance / speed.
	void Begin() {
		float distance = 0;
		if (kind == "value") {
			valueFrom = Number(args, "from", 0);
			valueTo = Number(args, "to", 0);
			distance = Math.Abs(valueTo - valueFrom);
		} else {
			from = kind == "scale" ? transform.localScale : transform.localPosition;
			to = from;
			if (args.ContainsKey("position")) to = (Vector3)args["position"];
			if (args.ContainsKey("scale")) to = (Vector3)args["scale"];
			to.x = Number(args, "x", to.x);
			to.y = Number(args, "y", to.y);
			if (kind == "shake") to = new Vector3(Number(args, "x", 0), Number(args, "y", 0), 0);
			distance = (to - from).magnitude;
		}
		float speed = Number(args, "speed", 0);
		time = args.ContainsKey("time") || speed <= 0 ? Number(args, "time", 1) : distance / speed;
	}

	void Update() {
		if (paused || dying) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) {
			begun = true;
			Begin();
		}
		float t = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
		float e = Ease(args.ContainsKey("easetype") ? (string)args["easetype"] : "easeOutExpo", t);
		// Moves always set localPosition in this stub, while iTween's MoveTo moves in world space
		// unless "islocal" is true.
		if (kind == "move") transform.localPosition = from + (to - from) * e;
		else if (kind == "scale") transform.localScale = from + (to - from) * e;
		else if (kind == "shake") transform.localPosition = from + (t < 1 ? new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), 0) * (1 - t) : Vector3.zero);
		else if (args.ContainsKey("onupdate")) Target("onupdatetarget").SendMessage((string)args["onupdate"], valueFrom + (valueTo - valueFrom) * e);
		if (t < 1) return;
		Destroy(this);
		if (args.ContainsKey("oncomplete")) {
			if (args.ContainsKey("oncompleteparams")) Target("oncompletetarget").SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
			else Target("oncompletetarget").SendMessage((string)args["oncomplete"]);
		}
	}

	GameObject Target(string key) { return args.ContainsKey(key) ? (GameObject)args[key] : gameObject; }

	static float Ease(string type, float t) {
		// Only four ease names are handled here. Any other name, including ones iTween defines
		// such as easeInQuad, falls back to easeOutExpo.
		switch (type) {
		case "linear": return t;
		case "easeOutQuad": return 1 - (1 - t) * (1 - t);
		case "easeOutCubic": return 1 - (1 - t) * (1 - t) * (1 - t);
		case "easeInOutCubic": return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
		default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		}
	}
}
