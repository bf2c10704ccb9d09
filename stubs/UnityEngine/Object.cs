// Stand-in for the Unity engine: Object (destroyed equals null), instantiating and destroying (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }
		public HideFlags hideFlags;
		internal virtual bool dead => destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		/// <summary>
		/// Gives only the name, whereas Unity's ToString also adds the type in parentheses after
		/// it.
		/// </summary>
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
		public static void Destroy(Object o) => Engine.Destroy(o, false);
		public static void DestroyImmediate(Object o) => Engine.Destroy(o, true);

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.Active().OfType<T>().Where(c => c != null).ToArray();

		// A copy of the whole tree; references into the original tree are remapped to the copy.
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			var pairs = new List<(Component from, Component to)>();
			GameObject copy(GameObject g, Transform parent)
			{
				var n = new GameObject(g.name) { tag = g.tag, layer = g.layer, hideFlags = g.hideFlags };
				n.active = g.active;
				made.Add(n);
				map[g] = n;
				map[g.transform] = n.transform;
				var t = n.transform;
				t.localPosition = g.transform.localPosition; t.localRotation = g.transform.localRotation; t.localScale = g.transform.localScale;
				if (parent != null) { t.p = parent; parent.children.Add(t); }
				foreach (var c in g.comps)
				{
					if (c is Transform || c.destroyed) continue;
					var k = (Component)Activator.CreateInstance(c.GetType(), true);
					n.Attach(k);
					map[c] = k;
					pairs.Add((c, k));
				}
				foreach (Transform ch in g.transform) copy(ch.gameObject, t);
				return n;
			}
			var top = copy(root, null);
			top.name = root.name + "(Clone)";
			// Every instance field declared below Component is copied, private ones too, with its
			// references remapped; Unity copies only serialized fields, so a Unity clone leaves
			// private unserialized fields at their defaults.
			foreach (var (from, to) in pairs)
				for (var ty = from.GetType(); ty != typeof(Component); ty = ty.BaseType)
					foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
			top.transform.localPosition = position ?? root.transform.position;
			top.transform.localRotation = rotation ?? root.transform.rotation;
			foreach (var g in made) g.Wake();
			return (Object)map[original];
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out var m)) return m;
			if (v is Object) return v;
			var t = v.GetType();
			if (v is Array a)
			{
				if (a.Rank > 1) return a.Clone();
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (var e in (IList)v) nl.Add(Remap(e, map));
				return nl;
			}
#pragma warning disable SYSLIB0050
			if ((t.Attributes & TypeAttributes.Serializable) == 0 || t.Assembly == typeof(object).Assembly || v is Delegate) return v;
			var n = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
			map[v] = n;
			for (var ty = t; ty != typeof(object); ty = ty.BaseType)
				foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(n, Remap(f.GetValue(v), map));
			return n;
		}
	}
}
