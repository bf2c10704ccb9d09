// Stand-in for the game services plugin (sign-in, achievements, leaderboards: SA_Singleton, UM_GameServiceManager,
// UM_ConnectionState), written from the game's callers in src/ (not the plugin's code). Nothing is sent anywhere:
// Connect() connects at once, and achievements and scores are kept and printed.
using System;
using System.Collections.Generic;

public enum UM_ConnectionState {
	DISCONNECTED,
	CONNECTED
}

public class SA_Singleton<T> where T : class, new() {
	private static T _instance;

	public static T Instance {
		get {
			if (_instance == null) _instance = new T();
			return _instance;
		}
	}

	public static T instance {
		get { return Instance; }
	}
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager> {
	public UM_ConnectionState ConnectionSate = UM_ConnectionState.DISCONNECTED;
	// The signed-in player; null until connected.
	public object Player;
	public readonly List<string> UnlockedAchievements = new List<string>();
	public readonly List<KeyValuePair<string, long>> SubmittedScores = new List<KeyValuePair<string, long>>();

	public bool IsConnected {
		get { return ConnectionSate == UM_ConnectionState.CONNECTED; }
	}

	public void Connect() {
		ConnectionSate = UM_ConnectionState.CONNECTED;
		Player = "local player";
		Console.WriteLine("game services: connected");
	}

	public void UnlockAchievement(string id) {
		UnlockedAchievements.Add(id);
		Console.WriteLine("achievement unlocked: " + id);
	}

	public void SubmitScore(string leaderboardId, long score) {
		SubmittedScores.Add(new KeyValuePair<string, long>(leaderboardId, score));
		Console.WriteLine("score submitted: " + leaderboardId + " = " + score);
	}

	public void ShowAchievementsUI() {
		Console.WriteLine("game services: achievements screen");
	}

	public void ShowLeaderBoardsUI() {
		Console.WriteLine("game services: leaderboards screen");
	}
}
