/*
 * Static publish-subscribe hub through which the game's parts talk without holding references to
 * each other. A raiser invokes its event synchronously, so every handler has run, in the order it
 * subscribed, before the raiser returns. The events are static and so outlive any one object or
 * scene. Each shown subscriber adds its handler in OnEnable and removes it in OnDisable, which
 * keeps disabled or destroyed objects off the invocation list.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's event hub. Each raiser fires its On... event; raising an event nobody listens to does
/// nothing.
/// </summary>
public static class events
{
	//state
	public static event Action<GameStates> OnRequestingGameStateChange;
	/// <summary>
	/// level_prop_keeper and level_tile_keeper listen here and build their pools when the state is
	/// initialize. They do this on the first such event only, and later initialize events reuse the
	/// existing pools.
	/// </summary>
	public static event Action<GameStates> OnGameStateChanging;
	/// <summary>
	/// Raised by button_requestOptionsStateChange with the option screen that button is set to.
	/// </summary>
	public static event Action<OptionStates> OnRequestingOptionStateChange;
	public static event Action<OptionStates> OnOptionStateChanging;
	public static event Action OnPausingGame;
	public static event Action OnUnPausingGame;
	public static event Action<ControlMethods> OnChangingControls;

	/// <summary>
	/// The ?. reads the delegate once, so a handler that subscribes or unsubscribes during this
	/// raise affects only later raises.
	/// </summary>
	public static void RequestGameStateChange(GameStates state) { OnRequestingGameStateChange?.Invoke(state); }
	/// <summary>
	/// A handler that throws stops the handlers after it, and the exception comes back through this
	/// call.
	/// </summary>
	public static void GameStateChange(GameStates state) { OnGameStateChanging?.Invoke(state); }
	public static void RequestOptionStateChange(OptionStates state) { OnRequestingOptionStateChange?.Invoke(state); }
	public static void OptionStateChange(OptionStates state) { OnOptionStateChanging?.Invoke(state); }
	public static void PauseGame() { OnPausingGame?.Invoke(); }
	public static void UnPauseGame() { OnUnPausingGame?.Invoke(); }
	public static void ChangeControls(ControlMethods method) { OnChangingControls?.Invoke(method); }

	//gold and ads
	public static event Action<int> OnAddingPoints;
	public static event Action OnRefreshingCurrentGold;
	public static event Action OnRequestingAdPlay;
	public static event Action OnCompletingAdPlay;

	/// <summary>
	/// level_relic_keeper raises this with a relic's Value and then, for a final relic, requests
	/// winScreen. Since handlers finish inside this call, the gold is added before the state
	/// request goes out.
	/// </summary>
	public static void AddPoints(int amount) { OnAddingPoints?.Invoke(amount); }
	public static void RefreshCurrentGold() { OnRefreshingCurrentGold?.Invoke(); }
	public static void RequestAdPlay() { OnRequestingAdPlay?.Invoke(); }
	public static void CompletedAdPlay() { OnCompletingAdPlay?.Invoke(); }

	//menus
	public static event Action<int> OnSelectingDifficultyLevel;
	public static event Action<string> OnRequestingPlayerModelPreview;
	public static event Action<string> OnSelectingPlayerModel;

	public static void SelectDifficultyLevel(int level) { OnSelectingDifficultyLevel?.Invoke(level); }
	public static void RequestPlayerModelPreview(string modelName) { OnRequestingPlayerModelPreview?.Invoke(modelName); }
	public static void SelectPlayerModel(string modelName) { OnSelectingPlayerModel?.Invoke(modelName); }

	//notifications, particles and sound
	public static event Action<string> OnRequestingTopNotification;
	public static event Action<string> OnRequestingLargeNotification;
	public static event Action<string> OnRequestingBottomNotification;
	public static event Action<string> OnRequestingTutorialNotification;
	/// <summary>
	/// level_tile_proximityMine raises this with SingleBoom at the mine's position once its
	/// ExplosionDelay has passed.
	/// </summary>
	public static event Action<OneShotParticles, Vector3> OnRequestingOneShotParticle;
	/// <summary>
	/// pickup_airbubble raises this with OxygenPickup at its own position when it is picked up.
	/// </summary>
	public static event Action<OneShotSFX, Vector3> OnRequestingOneShotSFX;

	public static void RequestTopNotification(string message) { OnRequestingTopNotification?.Invoke(message); }
	public static void RequestLargeNotification(string message) { OnRequestingLargeNotification?.Invoke(message); }
	public static void RequestBottomNotification(string message) { OnRequestingBottomNotification?.Invoke(message); }
	public static void RequestTutorialNotification(string message) { OnRequestingTutorialNotification?.Invoke(message); }
	public static void RequestOneShotParticle(OneShotParticles particle, Vector3 place) { OnRequestingOneShotParticle?.Invoke(particle, place); }
	public static void RequestOneShotSFX(OneShotSFX sfx, Vector3 place) { OnRequestingOneShotSFX?.Invoke(sfx, place); }

	//player
	public static event Action<float> OnPlayerChangingDirection;
	public static event Action OnPlayerRequestingDash;
	public static event Action OnPlayerHittingSpeedUp;
	public static event Action OnPlayerHittingSpeedDown;
	public static event Action<float, float> OnPlayerHittingGravityReduction;
	/// <summary>
	/// level_tile_ventup raises this with its JumpHeight (2 by default) once per entry into its
	/// area while it blows, or when it starts blowing under a player already inside.
	/// </summary>
	public static event Action<float> OnPlayerEnteringUpdraft;
	public static event Action<float> OnPlayerHittingHyperjump;
	/// <summary>
	/// level_tile_ventleft passes its PlayerSpeedChange (-1 by default) when the player enters its
	/// area. It passes 0 when the player leaves or when the vent is disabled with the player
	/// inside, so 0 ends the push.
	/// </summary>
	public static event Action<float> OnEnteringHorizontalVent;
	public static event Action<plarform_base> OnPlayerLanding;
	public static event Action OnPlayerDying;
	public static event Action<SourcesOfDeath> OnPlayerHittingDeath;
	public static event Action OnPlayerRunningOutOfAir;
	public static event Action<float> OnPlayerGettingHitByToxicturret;
	public static event Action<float> OnPlayerHittingOxygenPenalty;
	/// <summary>
	/// pickup_airbubble raises this before its oxygen sound request, so the air-bubble handlers run
	/// first.
	/// </summary>
	public static event Action OnPlayerHittingAirbubble;
	public static event Action OnDroppingAirDrop;
	public static event Action OnShieldSavingPlayer;
	public static event Action<float> OnPlayerHittingHazardImmunity;
	public static event Action<relic> OnPlayerHittingRelic;
	public static event Action<ScoreColours> OnCollectingColourGem;
	public static event Action<Vector3> OnPlayerTapping;

	public static void PlayerChangedDirection(float direction) { OnPlayerChangingDirection?.Invoke(direction); }
	public static void PlayerRequestedDash() { OnPlayerRequestingDash?.Invoke(); }
	public static void PlayerHitSpeedUp() { OnPlayerHittingSpeedUp?.Invoke(); }
	public static void PlayerHitSpeedDown() { OnPlayerHittingSpeedDown?.Invoke(); }
	/// <summary>
	/// The duration comes first and the reduction second, matching the event's two float
	/// parameters.
	/// </summary>
	public static void PlayerHitGravityReduction(float duration, float reduction) { OnPlayerHittingGravityReduction?.Invoke(duration, reduction); }
	public static void PlayerEnteredUpdraft(float height) { OnPlayerEnteringUpdraft?.Invoke(height); }
	public static void PlayerHitHyperjump(float width) { OnPlayerHittingHyperjump?.Invoke(width); }
	public static void EnteredHorizontalVent(float direction) { OnEnteringHorizontalVent?.Invoke(direction); }
	public static void PlayerLanded(plarform_base platform) { OnPlayerLanding?.Invoke(platform); }
	public static void PlayerDied() { OnPlayerDying?.Invoke(); }
	public static void PlayerHitDeath(SourcesOfDeath source) { OnPlayerHittingDeath?.Invoke(source); }
	public static void PlayerRanOutOfAir() { OnPlayerRunningOutOfAir?.Invoke(); }
	public static void PlayerGotHitByToxicTurret(float oxygenpercentage) { OnPlayerGettingHitByToxicturret?.Invoke(oxygenpercentage); }
	public static void PlayerHitOxygenPenalty(float oxygenSubtraction) { OnPlayerHittingOxygenPenalty?.Invoke(oxygenSubtraction); }
	public static void PlayerHitAirbubble() { OnPlayerHittingAirbubble?.Invoke(); }
	public static void DropAirDrop() { OnDroppingAirDrop?.Invoke(); }
	public static void ShieldSavedPlayer() { OnShieldSavingPlayer?.Invoke(); }
	public static void PlayerHitHazardImmunity(float duration) { OnPlayerHittingHazardImmunity?.Invoke(duration); }
	public static void PlayerHitRelic(relic found) { OnPlayerHittingRelic?.Invoke(found); }
	public static void CollectedColourGem(ScoreColours colour) { OnCollectingColourGem?.Invoke(colour); }
	public static void PlayerTapped(Vector3 pos) { OnPlayerTapping?.Invoke(pos); }
}
