// Stand-in for the LeanTween plugin (moveLocal, moveLocalX, moveY and their LTDescr settings), written from the game's
// callers in src/ (not the plugin's code). A hidden runner object moves each tween frame by frame on game time.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType {
	linear,
	easeInCubic,
	easeOutCubic
}

public class LTDescr {
	internal enum Kind { Local, LocalX, WorldY }

	internal GameObject target;
	internal Kind kind;
	internal Vector3 from;
	internal Vector3 to;
	internal float time;
	internal float delay;
	internal float elapsed;
	internal bool started;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;

	public LTDescr setDelay(float delay) {
		this.delay = delay;
		return this;
	}

	public LTDescr setEase(LeanTweenType ease) {
		this.ease = ease;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	// Moves the object for this frame; true once it has landed on the target.
	internal bool Advance(float dt) {
		if (delay > 0f) {
			delay -= dt;
			if (delay > 0f) return false;
			dt = -delay;
		}
		Transform t = target.transform;
		if (!started) {
			started = true;
			from = kind == Kind.WorldY ? t.position : t.localPosition;
		}
		elapsed += dt;
		float p = time <= 0f || elapsed >= time ? 1f : elapsed / time;
		if (ease == LeanTweenType.easeInCubic) p = p * p * p;
		else if (ease == LeanTweenType.easeOutCubic) p = 1f - (1f - p) * (1f - p) * (1f - p);
		bool done = time <= 0f || elapsed >= time;
		Vector3 at = done ? to : from + (to - from) * p;
		if (kind == Kind.Local) {
			t.localPosition = at;
		} else if (kind == Kind.LocalX) {
			Vector3 lp = t.localPosition;
			t.localPosition = new Vector3(at.x, lp.y, lp.z);
		} else {
			Vector3 wp = t.position;
			t.position = new Vector3(wp.x, at.y, wp.z);
		}
		return done;
	}
}

public static class LeanTween {
	private static readonly List<LTDescr> tweens = new List<LTDescr>();
	private static LeanTweenRunner runner;

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) {
		return Add(gameObject, LTDescr.Kind.Local, to, time);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) {
		return Add(gameObject, LTDescr.Kind.LocalX, new Vector3(to, 0f, 0f), time);
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time) {
		return Add(gameObject, LTDescr.Kind.WorldY, new Vector3(0f, to, 0f), time);
	}

	private static LTDescr Add(GameObject gameObject, LTDescr.Kind kind, Vector3 to, float time) {
		// Hidden, the runner outlives scene loads; it is made again when gone (after Engine.Reset).
		if (runner == null) {
			GameObject holder = new GameObject("~LeanTween");
			holder.hideFlags = HideFlags.HideAndDontSave;
			runner = holder.AddComponent<LeanTweenRunner>();
		}
		LTDescr d = new LTDescr { target = gameObject, kind = kind, to = to, time = time };
		tweens.Add(d);
		return d;
	}

	internal static void Update(float dt) {
		// A copy, as completions may start new tweens.
		foreach (LTDescr d in tweens.ToArray()) {
			if (d.target == null) {
				tweens.Remove(d);
			} else if (d.Advance(dt)) {
				tweens.Remove(d);
				if (d.onComplete != null) d.onComplete();
			}
		}
	}
}

public class LeanTweenRunner : MonoBehaviour {
	private void Update() {
		LeanTween.Update(Time.deltaTime);
	}
}
