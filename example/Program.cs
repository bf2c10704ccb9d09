// The start program: plays the engine's part for the game in src/ (loads scene 0, runs the frames, hands on input).
// It reads commands from standard input, one a line, until the input ends; after each command one frame of 1/60 s
// runs (wait runs its own). Blank lines and lines starting with # are skipped. The game's Debug.Log lines show what
// happens. Commands:
//   wait N               run N seconds of 1/60 s frames
//   key left|right       the PC build's Horizontal axis at -1 / +1 for one frame, then released (turns the ball)
//   key space|p|keypad0  a key of the PC build for one frame: dash, pause, rewarded ad
//                        (the PC keys work with the tilt or buttons control method; halves takes taps)
//   tap left|right       a tap (a mouse click, as the PC build takes it) on the left or right half of the screen
//   tilt X               the tilt sensor's x (Input.acceleration.x), held until changed
//   press NAME [METHOD]  a 2D Toolkit button press on the live object NAME: METHOD, or else the button method its
//                        components have (TryToPurchaseUpgrade, PerformButtonAction, SwitchButtonStates, ...)
//   state S              a state button: welcome, shop, hangar, ships, or any GameStates name (prepare_game,
//                        prepare_randomgame, play_randomgame, shop_display, ...)
//   slide NAME X         the 2D Toolkit scrollbar on the live object NAME dragged to X (0..1)
//   ship NAME            a ship picked in the ship list (the model preview)
//   show                 the texts on screen (text meshes, OnGUI labels) and the state StateManager holds
//   look NAME            the live object NAME as an inspector shows it: position, components, children
//   scene N              load scene N (2 is the level designer's scene: its chunk and cloud take presses)
//   quit                 stop
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	static readonly string[] ButtonMethods = { "TryToPurchaseUpgrade", "PerformButtonAction", "RequestButtonDirection", "ReturnToPreviousState",
		"SwitchButtonStates", "RequestingOptionState", "KillVolume", "CallAchievements", "CallLeaderboards" };

	public static void Main()
	{
		Scenes.Setup();
		Engine.LoadScene(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			if (w[0] == "quit") break;
			try
			{
				if (w[0] == "wait") { Engine.Run(Number(w[1])); continue; }
				if (w[0] == "show") { Show(); continue; }
				if (w[0] == "look") { Look(string.Join(" ", w.Skip(1))); continue; }
				Command(w);
				Engine.Step();
				if (w[0] == "key") Input.SetAxis("Horizontal", 0);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Console.WriteLine("bad command: " + line.Trim()); }
		}
	}

	static void Command(string[] w)
	{
		string a = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "key":
				if (a == "left" || a == "right") Input.SetAxis("Horizontal", a == "left" ? -1 : 1);
				else Input.PressKey(a == "space" ? KeyCode.Space : a == "p" ? KeyCode.P : a == "keypad0" ? KeyCode.Keypad0 : throw new ArgumentException());
				break;
			case "tap": Input.Click(new Vector3(Screen.width * (a == "left" ? 0.25f : a == "right" ? 0.75f : throw new ArgumentException()), Screen.height * 0.5f, 0)); break;
			case "tilt": Input.acceleration = new Vector3(Number(a), 0, 0); break;
			case "press": Press(a, w.Length > 2 ? w[2] : null); break;
			case "state":
				string s = a == "welcome" ? "welcome_screen" : a == "shop" ? "shop_real" : a == "hangar" ? "hangar_only" : a == "ships" ? "player_model_select_screen" : a;
				events.RequestGameStateChange((GameStates)Enum.Parse(typeof(GameStates), s));
				break;
			case "slide": (Live(a).GetComponent<tk2dUIScrollbar>() ?? throw new ArgumentException()).Value = Number(w[2]); break;
			case "scene": Engine.LoadScene(int.Parse(a)); break;
			case "ship": events.RequestPlayerModelPreview(player_model_manager.AvailableModelsNames.Contains(a) ? a : throw new ArgumentException()); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static float Number(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

	// As tk2d delivers a press: the target method is sent to every component of the object that has it; a method that
	// throws is reported, as the engine reports any other script call, and the start goes on.
	public static void Press(string name, string method)
	{
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		bool sent = false;
		foreach (var c in Live(name).GetComponents<MonoBehaviour>())
		{
			var m = method != null ? c.GetType().GetMethod(method, all, null, Type.EmptyTypes, null)
				: ButtonMethods.Select(n => c.GetType().GetMethod(n, all, null, Type.EmptyTypes, null)).FirstOrDefault(x => x != null);
			if (m == null) continue;
			sent = true;
			try { m.Invoke(c, null); }
			catch (TargetInvocationException e) { Engine.Report(e.InnerException, c.GetType().Name + "." + m.Name); }
		}
		if (!sent) Console.WriteLine(name + " has no button method " + method);
	}

	// The texts on screen: active text meshes, visible, not on a panel moved off the UI camera's view.
	static void Show()
	{
		var cam = GameObject.FindGameObjectWithTag("UICamera");
		var ui = cam != null ? cam.GetComponent<tk2dCamera>() : null;
		Console.WriteLine("state: " + StateManager.CurrentGameState + (StateManager.CurrentOptionStates != OptionStates.none ? ", option " + StateManager.CurrentOptionStates : "")
			+ (StateManager.CurrentlyPaused ? ", paused" : ""));
		foreach (var t in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
			if (!string.IsNullOrEmpty(t.text) && t.color.a > 0 && OnScreen(t.transform, ui))
				Console.WriteLine("  " + t.gameObject.name + ": " + t.text);
		foreach (string l in GUI.Labels.Where(l => !string.IsNullOrEmpty(l))) Console.WriteLine("  gui: " + l);
	}

	// The first live object of that name; a name with none is a bad command.
	static GameObject Live(string name) =>
		UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name) ?? throw new ArgumentException();

	// An object as the editor's inspector shows it: where it is, what its components are doing, its children.
	static void Look(string name)
	{
		var go = Live(name);
		Console.WriteLine(name + " at " + go.transform.position);
		foreach (var c in go.GetComponents<Component>())
			Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b ? (b.enabled ? " enabled" : " disabled") : "")
				+ (c is ParticleSystem p ? (p.isPlaying ? " playing" : " stopped") : "") + (c is Renderer r ? (r.enabled ? " shown" : " hidden") + " colour " + r.material.color : ""));
		foreach (Transform t in go.transform) Console.WriteLine("  child " + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + " at " + t.position);
	}

	static bool OnScreen(Transform t, tk2dCamera ui)
	{
		for (; t != null; t = t.parent)
		{
			if (ui == null || t.GetComponent<UIAnim_move>() == null) continue;
			Vector3 p = t.position;
			if (p.x < 0 || p.y < 0 || p.x > ui.nativeResolutionWidth || p.y > ui.nativeResolutionHeight) return false;
		}
		return true;
	}
}
