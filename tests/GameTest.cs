// The tests' common ground: a fresh engine, profile and game state for each test, statics as a fresh start has them, scene 1 built as the start builds it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(output);
		Engine.Reset();
		File.Delete("playerprefs.prefs");
		Engine.Reset();
		StateManager.CurrentGameState = GameStates.none;
		StateManager.CurrentOptionStates = OptionStates.none;
		StateManager.CurrentlyPaused = false;
		StateManager.ShowingAds = false;
		level_back_materialManager.BackMaterials = level_back_materialManager.BackMaterials2 = level_back_materialManager.BackMaterials3 = null;
		player_controller.IsDead = false;
		player_hazardimmunity.BadPickupImmunity = 0;
		screen_gamescore.CurrentScore = 0;
		Scenes.Setup();
	}

	/// <summary>Loads scene 1, the game, and runs its first frames.</summary>
	protected void StartGame(float seconds = 0.1f) { Engine.LoadScene(1); Engine.Run(seconds); }

	/// <summary>What the game printed so far (Debug.Log and the stand-ins' lines).</summary>
	protected string Output => output.ToString();

	protected static void Request(GameStates state, float seconds = 0.1f) { events.RequestGameStateChange(state); Engine.Run(seconds); }

	protected static T Find<T>(string name = null) where T : Component
	{
		foreach (var c in UnityEngine.Object.FindObjectsOfType<T>()) if (name == null || c.gameObject.name == name) return c;
		return null;
	}

	public virtual void Dispose() { Engine.Reset(); Console.SetOut(console); }
}
