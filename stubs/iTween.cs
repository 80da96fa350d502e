// Stand-in for the iTween plug-in: Hash and MoveTo along the two ease curves that src/ names.
using System.Collections;
using UnityEngine;

public sealed class iTween : MonoBehaviour {
	public enum EaseType { easeInBack, easeOutBack }
	public enum LoopType { none }

	const float overshoot = 1.70158f;
	Vector3 from, to;
	float time, elapsed;
	EaseType ease;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// Moves the object to the given x, y or z over "time" seconds; a new MoveTo on the same object
	// replaces the running one.
	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = tween.to = target.transform.position;
		if (args.Contains("x")) tween.to.x = (float)args["x"];
		if (args.Contains("y")) tween.to.y = (float)args["y"];
		if (args.Contains("z")) tween.to.z = (float)args["z"];
		tween.time = args.Contains("time") ? (float)args["time"] : 1;
		tween.ease = args.Contains("easeType") ? (EaseType)args["easeType"] : EaseType.easeOutBack;
		tween.elapsed = 0;
	}

	void Update () {
		if (elapsed >= time)
			return;
		elapsed += Time.deltaTime;
		float t = elapsed / time;
		float s = t - 1;
		float eased = ease == EaseType.easeInBack ? t * t * ((overshoot + 1) * t - overshoot) : s * s * ((overshoot + 1) * s + overshoot) + 1;
		transform.position = t < 1 ? from + (to - from) * eased : to;
	}
}
