// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutines; the engine's calls found by name (not Unity's code).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, onEnabled, started;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		internal override bool dead => destroyed || go == null || go.destroyed;
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();

		internal void Wake()
		{
			if (dead || go.isAsset || Engine.building || !go.activeInHierarchy) return;
			if (!awoken) { awoken = true; Engine.Call(this, "Awake"); }
			if (this is Behaviour b && b.enabled && !onEnabled && go.activeInHierarchy) { onEnabled = true; Engine.Call(this, "OnEnable"); }
		}

		internal void Sleep()
		{
			if (onEnabled) { onEnabled = false; Engine.Call(this, "OnDisable"); }
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set { if (_enabled == value) return; _enabled = value; if (value) Wake(); else Sleep(); }
		}
		public bool isActiveAndEnabled => onEnabled;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs at once up to the first yield; refused (as Unity does) on an inactive object.
		public void StartCoroutine(IEnumerator routine)
		{
			if (dead || go.isAsset || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return;
			}
			// Unity's StartCoroutine returns a Coroutine handle for yielding on or passing to
			// StopCoroutine. This stub returns nothing, so a routine ends only by finishing, by
			// StopAllCoroutines, or by its object going inactive or being destroyed.
			var r = new Engine.Routine { owner = this, body = routine };
			Engine.routines.Add(r);
			Engine.Advance(r);
		}

		public void StopAllCoroutines() => Engine.StopRoutines(this);
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }
}
