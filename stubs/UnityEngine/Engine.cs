// Stand-in for the Unity engine: the frame loop, scenes, assets and resources, Time, Debug (not Unity's code).
// Engine is this stand-in's own driver for the start program and tests; it is not a Unity type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; public bool eof, done; }

		static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<GameObject> built;
		static int pendingScene = -1;
		static bool inFrame;
		internal static int assetDepth;
		internal static bool building;

		public static int Frame { get; private set; }

		public static void Reset()
		{
			inFrame = building = false; assetDepth = 0;
			foreach (var g in Live().Where(g => g.transform.p == null).ToArray()) Destroy(g, true);
			foreach (var g in objects) g.destroyed = true;
			version++;
			objects.Clear(); routines.Clear(); doomed.Clear(); scenes.Clear(); resources.Clear();
			pendingScene = -1; inFrame = building = false; assetDepth = 0; Frame = 0;
			Time.deltaTime = Time.time = Time.realtimeSinceStartup = 0f; Time.timeScale = 1f;
			Input.Reset(); Screen.width = 1280; Screen.height = 720;
			PlayerPrefs.Reload(); GUI.Labels.Clear();
			Random.rng = new System.Random(1);
			Advertisements.Advertisement.NextResult = Advertisements.ShowResult.Finished;
		}

		public static void RegisterScene(int index, Action build) => scenes[index] = build;
		public static void RegisterResource(string path, Object asset) => resources[path] = asset;

		public static IDisposable AssetScope() { assetDepth++; return new Scope(); }
		sealed class Scope : IDisposable { public void Dispose() => assetDepth--; }

		public static void LoadScene(int index)
		{
			// Unity loads a scene from SceneManager.LoadScene only in the next frame. This stub
			// defers the load to the end of the running Step only when called inside one; outside
			// a frame it loads at once.
			if (inFrame) { pendingScene = index; return; }
			foreach (var g in Live().Where(g => g.transform.p == null && g.hideFlags != HideFlags.HideAndDontSave).ToArray()) Destroy(g, true);
			if (!scenes.TryGetValue(index, out var build)) { Debug.LogError("Scene " + index + " is not registered"); return; }
			built = new List<GameObject>();
			building = true;
			try { build(); }
			catch (Exception e) { Report(e, "scene " + index); }
			finally { building = false; }
			var made = built;
			built = null;
			foreach (var g in made) g.Wake();
		}

		public static void Step(float dt = 1f / 60f)
		{
			Frame++;
			inFrame = true;
			Input.Latch();
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			// Advanced by the step's dt, not read from the real clock as in Unity.
			Time.realtimeSinceStartup += dt;
			var live = Behaviours();
			foreach (var b in live) if (b.onEnabled && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (var b in live) if (b.onEnabled) { if (!b.started) { b.started = true; Call(b, "Start"); } Call(b, "Update"); }
			RunRoutines(false);
			foreach (var b in Behaviours()) if (b.onEnabled) Call(b, "LateUpdate");
			// Unity resumes WaitForEndOfFrame routines after rendering and OnGUI; here they run
			// before OnGUI.
			RunRoutines(true);
			GUI.Labels.Clear();
			foreach (var b in Behaviours()) if (b.onEnabled) Call(b, "OnGUI");
			inFrame = false;
			foreach (var o in doomed.ToArray()) Destroy(o, true);
			doomed.Clear();
			objects.RemoveAll(g => g.destroyed);
			if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadScene(s); }
		}

		public static void Run(float seconds, float dt = 1f / 60f)
		{
			for (int i = (int)Math.Ceiling(seconds / dt - 1e-3); i > 0; i--) Step(dt);
		}

		internal static void Register(GameObject g)
		{
			if (g.isAsset) return;
			version++;
			objects.Add(g);
			built?.Add(g);
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed);

		// The components of active objects, kept until an object is made, changed in activity or parenting, or loses or gains a component.
		internal static int version;
		static int cached = -1;
		static Component[] active;
		internal static Component[] Active()
		{
			if (cached != version) { active = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).ToArray(); cached = version; }
			return active;
		}
		static MonoBehaviour[] Behaviours() => Active().OfType<MonoBehaviour>().ToArray();

		// Changes activity or parenting of g, then calls OnEnable/OnDisable where activeInHierarchy changed.
		internal static void Hierarchy(GameObject g, Action change)
		{
			var tree = g.Tree().ToArray();
			var before = tree.Select(x => x.activeInHierarchy).ToArray();
			change();
			version++;
			for (int i = 0; i < tree.Length; i++)
				if (before[i] != tree[i].activeInHierarchy) { if (before[i]) tree[i].Sleep(); else tree[i].Wake(); }
		}

		internal static void Destroy(Object o, bool now)
		{
			if (o == null) return;
			if (!now && inFrame) { doomed.Add(o); return; }
			version++;
			if (o is GameObject g)
			{
				var tree = g.Tree().ToArray();
				foreach (var x in tree) foreach (var c in x.comps.ToArray()) Kill(c);
				g.transform.p?.children.Remove(g.transform);
				foreach (var x in tree) x.destroyed = true;
			}
			else if (o is Component c) { if (!(c is Transform)) { Kill(c); c.destroyed = true; c.go.comps.Remove(c); } }
			else o.destroyed = true;
		}

		static void Kill(Component c)
		{
			c.Sleep();
			StopRoutines(c);
			if (c.awoken) Call(c, "OnDestroy");
		}

		internal static void Call(Component c, string method)
		{
			if (!(c is MonoBehaviour)) return;
			var t = c.GetType();
			if (!methods.TryGetValue((t, method), out var m))
			{
				for (var x = t; m == null && x != typeof(MonoBehaviour); x = x.BaseType)
					m = x.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(t, method)] = m;
			}
			if (m == null) return;
			try { m.Invoke(c, null); }
			catch (TargetInvocationException e) { Report(e.InnerException, t.Name + "." + method); }
		}

		/// <summary>Reports an exception a script call threw, with where it happened; the caller goes on.</summary>
		public static void Report(Exception e, string where) =>
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ")" + (e.StackTrace?.Split('\n').FirstOrDefault()?.TrimEnd() ?? ""));

		internal static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) { r.done = true; return; }
			}
			catch (Exception e) { r.done = true; Report(e, r.owner.GetType().Name + " coroutine"); return; }
			var y = r.body.Current;
			r.frame = Frame;
			r.eof = y is WaitForEndOfFrame;
			r.until = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (var r in routines.ToArray())
				if (!r.done && r.eof == endOfFrame && (endOfFrame || (r.frame < Frame && Time.time >= r.until))) Advance(r);
			routines.RemoveAll(r => r.done);
		}

		internal static void StopRoutines(Component c)
		{
			foreach (var r in routines) if (r.owner == (object)c) r.done = true;
		}

		internal static Object Resource(string path, Type type)
		{
			if (resources.TryGetValue(path, out var o)) return type.IsInstanceOfType(o) ? o : null;
			if (type != typeof(GameObject)) return null;
			// For a path never registered, loading a GameObject makes an empty asset object named
			// after the last path part, where Unity's Resources.Load returns null.
			using (AssetScope()) o = resources[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			return o;
		}
		internal static IEnumerable<Object> ResourcesUnder(string path) =>
			resources.Where(p => p.Key.StartsWith(path + "/")).Select(p => p.Value);
	}

	public static class Time
	{
		public static float deltaTime, time, realtimeSinceStartup, timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		/// <summary>
		/// Both DrawLine overloads draw nothing here, where Unity draws the line in the editor's
		/// Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => (T)Engine.Resource(path, typeof(T));
		public static T[] LoadAll<T>(string path) where T : Object => Engine.ResourcesUnder(path).OfType<T>().ToArray();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
	}
}

// Only `using` lines name these two namespaces; a namespace needs a type to exist in the assembly.
namespace UnityEngine.UI { static class Namespace { } }
namespace UnityEngine.Rendering { static class Namespace { } }
