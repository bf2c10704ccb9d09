// Stand-in for the Unity engine: GameObject with components, activity and tags (not Unity's code).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal bool active = true, isAsset;
		internal readonly List<Component> comps = new List<Component>();
		/// <summary>
		/// Any string can be set as a tag here; Unity throws for a tag not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = Engine.assetDepth > 0;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
			foreach (var t in components) AddComponent(t);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.p == null || transform.p.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value != active) Engine.Hierarchy(this, () => active = value);
		}

		internal void Attach(Component c) { c.go = this; comps.Add(c); Engine.version++; }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (!comps.Any(c => r.type.IsInstanceOfType(c))) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			c.Wake();
			return c;
		}

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault(c => !((Component)(object)c).destroyed);
		public T[] GetComponents<T>() => comps.OfType<T>().Where(c => !((Component)(object)c).destroyed).ToArray();

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			var c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform ch in transform)
				if ((c = ch.gameObject.GetComponentInChildren<T>()) != null) return c;
			return default;
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		// This object became active in the hierarchy (or was made so): Awake once, then OnEnable.
		internal void Wake()
		{
			if (isAsset || Engine.building || destroyed || !activeInHierarchy) return;
			foreach (var c in comps.ToArray()) c.Wake();
		}

		internal void Sleep()
		{
			foreach (var c in comps.ToArray()) { c.Sleep(); Engine.StopRoutines(c); }
		}

		internal IEnumerable<GameObject> Tree() =>
			new[] { this }.Concat(transform.children.ToArray().SelectMany(t => t.gameObject.Tree()));
	}
}
