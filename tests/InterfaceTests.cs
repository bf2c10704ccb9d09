// Notifications, sound options, rewarded ad, game service, analytics, radar, UI animation, one-shot effects, player
// looks, render helpers, debug overlay and level authoring, and the rules they rest on.
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Game;
using JALVOTOR.Buffers;
using JALVOTOR.ImageEffects;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Build;

/// <summary>
/// Each test drives the game through its event hub and the helpers below: Play starts a campaign
/// run, Die kills the ball and waits for the end screen, and Press invokes a named object's method
/// and then lets one frame pass.
/// </summary>
public class InterfaceTests : GameTest
{
	/// <summary>
	/// Every access goes through SA_Singleton's Instance, so the lists a test clears, the
	/// connection it sets and the lists it later reads all belong to the same service object.
	/// </summary>
	static UM_GameServiceManager Service => SA_Singleton<UM_GameServiceManager>.Instance;

	// A campaign run as a player starts it: prepare_game, then a tap once the player has appeared.
	static void Run()
	{
		// The half second lets prepare_game build the level and bring the player in, so the tap
		// below lands once the player can react to it.
		Request(GameStates.prepare_game, 0.5f);
		// A click at a quarter of the screen's width is a tap on the left half; the full second
		// that follows lets play begin and the ball roll.
		Input.Click(new Vector3(Screen.width * 0.25f, Screen.height * 0.5f, 0));
		Engine.Run(1f);
	}

	/// <summary>
	/// Starts from a freshly loaded scene 1, so each test that calls this begins on the welcome
	/// state with no run under way.
	/// </summary>
	void Play() { StartGame(); Run(); }

	/// <summary>
	/// Raises a deadly-tile death and then runs 0.7 s by default, long enough for the end screen
	/// and its ad offer to be up; the shop-button theory passes 1.2 s instead.
	/// </summary>
	static void Die(float seconds = 0.7f) { events.PlayerHitDeath(SourcesOfDeath.DeadlyTile); Engine.Run(seconds); }

	/// <summary>
	/// The extra frame lets whatever the pressed method changes take effect before the test reads
	/// it.
	/// </summary>
	static void Press(string name, string method) { Program.Press(name, method); Engine.Step(); }

	static T[] Children<T>(Component c) where T : Component
	{
		var l = new List<T>();
		foreach (Transform t in c.transform) if (t.GetComponent<T>() != null) l.Add(t.GetComponent<T>());
		return l.ToArray();
	}

	// Notifications
	[Fact]
	public void Queued_top_notifications_show_one_at_a_time_in_arrival_order_and_go_after_their_time()
	{
		StartGame();
		var q = Find<ui_notification_queue_top>();
		// Joins the texts of the currently active notifications in list order, so the string
		// records both which notifications are shown and their order.
		string Shown() => string.Join(",", q.ActiveNotifications.Select(n => n.NotificationMessage.text));
		foreach (var m in new[] { "a", "b", "c" }) events.RequestTopNotification(m);
		Assert.Equal("a", Shown());
		// Timeline traced by the asserts: a shows at once, b joins between 0.4 s and 0.6 s, c by
		// 1.1 s, and a is gone by 1.7 s.
		Engine.Run(0.4f);
		Assert.Equal("a", Shown());
		Engine.Run(0.2f);
		Assert.Equal("a,b", Shown());
		Engine.Run(0.5f);
		Assert.Equal("a,b,c", Shown());
		Engine.Run(0.6f);
		Assert.Equal("b,c", Shown());
	}

	[Fact]
	public void Tutorial_messages_skip_the_queue_and_pause_play_once_slid_in()
	{
		StartGame();
		events.RequestTutorialNotification("turn");
		events.RequestTutorialNotification("dash");
		// Sorted because the order FindObjectsOfType returns is not relied on; both messages exist
		// at once, so tutorials are not held back the way top notifications are.
		Assert.Equal(new[] { "dash", "turn" }, Object.FindObjectsOfType<ui_notification_tutorial>().Select(n => n.NotificationMessage.text).OrderBy(s => s));
		Assert.False(StateManager.CurrentlyPaused);
		// Pausing waits for the slide-in, so play is still running right after the request and
		// paused once 1.1 s have passed.
		Engine.Run(1.1f);
		Assert.True(StateManager.CurrentlyPaused);
	}

	// Sound options
	[Fact]
	public void Volume_sliders_set_mute_and_save_the_music_and_sfx_volumes()
	{
		StartGame();
		Press("options_sound", "RequestingOptionState");
		var icon = Find<UI_options_soundicons>("sfx_icon");
		Assert.True(icon.OnSprite.activeSelf);
		Assert.False(icon.OffSprite.activeSelf);
		// Setting the bar's value alone changes the live music volume; nothing else is called.
		Find<UI_saveslidervalue>("music_slider").theBar.Value = 0.3f;
		Assert.Equal(0.3f, SoundManager.VolumeMusic);
		Press("mute_sfx", "KillVolume");
		Assert.Equal(0f, SoundManager.VolumeSFX);
		// Pressing options_sound a second time leaves the panel, and by then both slider values
		// are in PlayerPrefs.
		Press("options_sound", "RequestingOptionState");
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("music_slider"));
		// The default of 1 makes this assert fail if the sfx key was never written, rather than
		// passing on a missing key.
		Assert.Equal(0f, PlayerPrefs.GetFloat("sfx_slider", 1));

		// Scene 1 is loaded again with the prefs file kept, so the volumes below come from what
		// was saved, not from the scene.
		StartGame();
		Assert.Equal(0.3f, SoundManager.VolumeMusic);
		Assert.Equal(0f, SoundManager.VolumeSFX);
		Press("mute_sfx", "KillVolume");
		// Unmuting a muted channel restores 0.5 rather than the saved value.
		Assert.Equal(0.5f, SoundManager.VolumeSFX);
	}

	// Rewarded ad
	[Fact]
	public void A_finished_ad_pays_the_full_reward_a_skipped_one_half_and_a_failed_one_nothing()
	{
		Play();
		var offer = Find<ads_adrewardcontroller>().TheComponents[0];
		Die();
		Assert.True(offer.activeSelf);
		// With 2000 lifetime gold a full reward at multiplier 1 is a tenth of it, 200, which the
		// first finished ad adds.
		var gold = profile_manager.PlayerProfile.Metrics;
		int banked = gold.CurrentGold;
		gold.AddLifetimeGold(2000);
		events.RequestAdPlay();
		// One frame lets the offer panel react to the ad having played.
		Engine.Step();
		Assert.False(offer.activeSelf);
		Assert.Equal(banked + 200, gold.CurrentGold);
		// NextResult sets the outcome of the next requested ad; the skipped ad adds 90 more and
		// the failed one adds nothing.
		Advertisement.NextResult = ShowResult.Skipped;
		events.RequestAdPlay();
		Assert.Equal(banked + 290, gold.CurrentGold);
		Advertisement.NextResult = ShowResult.Failed;
		events.RequestAdPlay();
		Assert.Equal(banked + 290, gold.CurrentGold);
		Assert.False(StateManager.ShowingAds);
	}

	[Fact]
	public void The_ad_offer_shows_on_end_screens_at_most_once_a_minute()
	{
		Play();
		var offer = Find<ads_adrewardcontroller>().TheComponents[0];
		Die();
		Assert.True(offer.activeSelf);
		Request(GameStates.welcome_screen);
		Assert.False(offer.activeSelf);
		Run();
		Die();
		Assert.False(offer.activeSelf);
		Request(GameStates.welcome_screen);
		// Sixty seconds of engine time pass on the welcome screen, so by the next death the minute
		// since the last offer has gone by.
		Engine.Run(60, 0.5f);
		Run();
		Die();
		Assert.True(offer.activeSelf);
	}

	[Theory]
	[InlineData(0, 1f, 50)]         // nothing spent: the minimum
	[InlineData(30000, 1f, 1000)]   // the maximum
	[InlineData(1005, 0.5f, 51)]    // a tenth of the gold spent, halved, rounded up
	public void The_ad_reward_is_a_tenth_of_the_gold_spent_times_the_multiplier_between_50_and_1000(int spent, float multiplier, int reward)
	{
		StartGame();
		profile_manager.PlayerProfile.Metrics.AddLifetimeGold(spent);
		profile_manager.GiveAdvertReward(multiplier);
		Assert.Equal(reward, profile_manager.PlayerProfile.Metrics.CurrentGold);
	}

	[Fact]
	public void The_saved_ad_reward_starts_at_the_base_grows_by_half_each_time_and_never_loads_below_the_base()
	{
		StartGame();
		var metrics = profile_manager.PlayerProfile.Metrics;
		// Each IncreaseAdReward multiplies by 1.5: 100, then 150, then 225.
		Assert.Equal(100f, metrics.LastAdReward);
		metrics.IncreaseAdReward();
		metrics.IncreaseAdReward();
		Assert.Equal(225f, metrics.LastAdReward);
		// A new MetricStuff reads the value back from PlayerPrefs, so the grown reward persists.
		Assert.Equal(225f, new MetricStuff().LastAdReward);
		PlayerPrefs.SetFloat("LastAdReward", 40);
		// A saved value below the base of 100 is raised to 100 on load.
		Assert.Equal(100f, new MetricStuff().LastAdReward);
	}

	// Achievements, leaderboards
	[Fact]
	public void Unlocks_and_scores_reach_the_game_service_when_connected()
	{
		// Both lists are cleared first so the asserts see only what this test's run produced.
		Service.UnlockedAchievements.Clear();
		Service.SubmittedScores.Clear();
		Service.Connect();
		Play();
		// 2500 points pass the 2000 mark, which unlocks money_2000, and become the single
		// best_easy submission made at death.
		events.AddPoints(2500);
		Die();
		Assert.Contains("death_tile", Service.UnlockedAchievements);
		Assert.Contains("money_2000", Service.UnlockedAchievements);
		Assert.Equal("best_easy", Service.SubmittedScores.Single().Key);
		Assert.True(Service.SubmittedScores.Single().Value >= 2500);
		Press("achievements", "CallAchievements");
		Press("leaderboards", "CallLeaderboards");
		Assert.Contains("game services: achievements screen", Output);
		Assert.Contains("game services: leaderboards screen", Output);
	}

	[Fact]
	public void Nothing_is_unlocked_or_submitted_while_the_service_is_disconnected()
	{
		Service.UnlockedAchievements.Clear();
		Service.SubmittedScores.Clear();
		// The state is set to disconnected and the player cleared as well, and with both in place
		// nothing reaches the service.
		Service.ConnectionSate = UM_ConnectionState.DISCONNECTED;
		Service.Player = null;
		Play();
		events.AddPoints(2500);
		Die();
		Assert.Empty(Service.UnlockedAchievements);
		Assert.Empty(Service.SubmittedScores);
	}

	// Analytics
	[Fact]
	public void Tracking_starts_and_each_death_sends_its_events()
	{
		Play();
		Assert.Contains("analytics: tracking started", Output);
		var hits = GoogleAnalytics.Client.SentHits;
		// The hit count is taken just before each death so only that death's hits are compared.
		int n = hits.Count;
		events.PlayerHitDeath(SourcesOfDeath.DeadlyTile);
		Assert.Equal(new[] { "died Level", "died Score", "died Time" }, hits.Skip(n).Select(h => h.EventAction + " " + h.EventLabel));
		Engine.Run(1f);
		Assert.Equal(GameStates.deathscreen, StateManager.CurrentGameState);

		Request(GameStates.prepare_randomgame, 1f);
		Request(GameStates.play_randomgame, 0.5f);
		n = hits.Count;
		events.PlayerHitDeath(SourcesOfDeath.Generic);
		// An endless death sends two events, time before score, where a campaign death sends three
		// starting with level.
		Assert.Equal(new[] { "died_endless Time", "died_endless Score" }, hits.Skip(n).Select(h => h.EventAction + " " + h.EventLabel));
	}

	// A relic three floors below the ball and to its right, in the level's relic list, and one frame for the radar.
	static void RelicBelowThePlayer()
	{
		var relic = Object.Instantiate(Prefabs.Relics[0]).GetComponent<pickup_relic>();
		// Offset 4 to the right and 4.5 down, three floors of 1.5 below the ball.
		relic.transform.position = player_controller.PlayerPosition + new Vector3(4, -4.5f, 0);
		// Placing the relic is not enough for the radar; it only considers relics in this list,
		// and the step gives it a frame to make blips.
		level_generator.RelicsInLevel.Add(relic);
		Engine.Step();
	}

	// Radar
	[Fact]
	public void The_radar_shows_the_final_relic_and_once_bought_the_nearest_relic_and_pickup()
	{
		StartGame();
		profile_manager.PlayerProfile.Metrics.AddCurrentGold(5000);
		profile_manager.PlayerProfile.Stats.PurchaseUpgrade(Upgrades.so_26_radar_I);
		profile_manager.PlayerProfile.Stats.PurchaseUpgrade(Upgrades.so_28_radar_III);
		Run();
		RelicBelowThePlayer();
		Assert.NotNull(Find<Renderer>("blip_final(Clone)"));
		Assert.NotNull(Find<Renderer>("blip_relic(Clone)"));
		Assert.NotNull(Find<Renderer>("blip_point(Clone)"));
	}

	[Fact]
	public void Without_a_radar_upgrade_only_the_final_relic_blip_exists()
	{
		Play();
		RelicBelowThePlayer();
		Assert.NotNull(Find<Renderer>("blip_final(Clone)"));
		Assert.Null(Find<Renderer>("blip_relic(Clone)"));
		Assert.Null(Find<Renderer>("blip_point(Clone)"));
	}

	// UI animation
	[Fact]
	public void Panels_move_and_fade_in_and_out_with_the_states_and_TweenEngine_tweens_an_object()
	{
		StartGame();
		var welcome = Find<UIAnim_OnState>("welcome").transform;
		var sprite = welcome.GetComponent<tk2dSprite>();
		Request(GameStates.welcome_screen, 0.6f);
		// After the welcome state settles, the panel rests at (1000, 568) fully opaque; in the
		// shop state it has moved left of x 0 and faded to 0.
		Assert.Equal(new Vector3(1000, 568, 0), welcome.localPosition);
		Assert.Equal(1f, sprite.color.a);
		Request(GameStates.shop_display, 0.6f);
		Assert.True(welcome.localPosition.x < 0);
		Assert.Equal(0f, sprite.color.a);
		var sound = Find<UIAnim_OnOptionState>("sound_panel").transform;
		// The sound panel waits above 1136 and slides down to 568 once its option state is
		// requested.
		Assert.True(sound.localPosition.y > 1136);
		Press("options_sound", "RequestingOptionState");
		Engine.Run(0.5f);
		Assert.Equal(568f, sound.localPosition.y);

		var box = Obj("box");
		bool done = false;
		TweenEngine.Tween(TweenType.Move, box, new Vector3(4, 0, 0), 1f, finished: () => done = true);
		Engine.Run(0.5f);
		// The default ease is linear: halfway through the one-second tween the box is at 2, half
		// of 4; once past the end it sits exactly on the target and the finished callback has
		// fired.
		Assert.Equal(2f, box.transform.position.x, 2);
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(4, 0, 0), box.transform.position);
		Assert.True(done);
	}

	[Theory]
	[InlineData(99, false)]
	[InlineData(100, true)]   // gold equal to the cheapest price buys it
	public void The_death_screens_shop_button_comes_in_only_when_gold_covers_an_upgrade_price(int gold, bool shown)
	{
		Play();
		var button = Find<UIAnim_OnState_CheckMoney>("deathscreen_toshop").transform;
		// Gold is supplied as the round's score, which counts toward the affordability check once
		// the death screen is up.
		screen_gamescore.CurrentScore = gold;
		Die(1.2f);
		// In place means localPosition y of -350; at 100 gold, equal to the cheapest price, the
		// button comes in, and at 99 it does not.
		Assert.Equal(shown, button.localPosition.y == -350f);
	}

	[Theory]
	[InlineData(TweenEaseType.Linear, 0.25f)]
	[InlineData(TweenEaseType.Cosine, 0.1464f)]
	[InlineData(TweenEaseType.OutExpo, 0.8232f)]
	public void TweenEngine_eases_shape_the_way_to_the_target(TweenEaseType ease, float quarter)
	{
		StartGame();
		var box = Obj("box");
		TweenEngine.Tween(TweenType.Move, box, new Vector3(1, 0, 0), 1f, ease);
		Engine.Run(0.25f);
		Assert.Equal(quarter, box.transform.position.x, 2);
	}

	[Fact]
	public void TweenEngine_backwards_tweens_start_at_the_target_and_looping_ones_start_over()
	{
		StartGame();
		GameObject back = Obj("back"), loop = Obj("loop");
		int resets = 0;
		TweenEngine.Tween(TweenType.Move, back, new Vector3(4, 0, 0), 1f, flags: TweenFlags.Backwards);
		TweenEngine.Tween(TweenType.Move, loop, new Vector3(4, 0, 0), 1f, flags: TweenFlags.Looping, reset: () => resets++);
		// A backwards tween jumps to its target as soon as it is made and ends at the start, x 0.
		Assert.Equal(4f, back.transform.position.x);
		Engine.Run(1.25f);
		Assert.Equal(0f, back.transform.position.x);
		// After 1.25 s the one-second loop has started over and is about a quarter of the way, x
		// near 1, and the reset callback has run twice.
		Assert.InRange(loop.transform.position.x, 0.5f, 1.5f);
		Assert.Equal(2, resets);

		// RelativeToParent turns a child within its turned parent, as it moves one.
		GameObject parent = Obj("parent"), child = Obj("child");
		parent.transform.eulerAngles = new Vector3(0, 0, 90);
		child.transform.parent = parent.transform;
		child.transform.localEulerAngles = Vector3.zero;
		TweenEngine.Tween(TweenType.Rotate, child, new Vector3(0, 0, 40), 1f, flags: TweenFlags.RelativeToParent);
		Engine.Run(0.5f);
		// Halfway to a local 40° the child's own angle is 20°, untouched by the parent's 90°.
		Assert.Equal(20f, child.transform.localEulerAngles.z, 0);
	}

	[Fact]
	public void TweenEngine_UI_tweens_run_while_game_time_stands_game_tweens_follow_its_scale_and_untimed_tweens_apply_at_once()
	{
		StartGame();
		GameObject ui = Obj("ui"), game = Obj("game"), now = Obj("now"), never = Obj("never");
		// With game time stopped, only the UI-flagged tween advances, by real time: 2 after half a
		// second.
		Time.timeScale = 0;
		TweenEngine.Tween(TweenType.Move, ui, new Vector3(4, 0, 0), 1f, flags: TweenFlags.UI);
		TweenEngine.Tween(TweenType.Move, game, new Vector3(4, 0, 0), 1f);
		// A zero duration applies the move at once, while a zero-duration backwards tween leaves
		// the object where it is.
		TweenEngine.Tween(TweenType.Move, now, new Vector3(4, 0, 0), 0f);
		TweenEngine.Tween(TweenType.Move, never, new Vector3(4, 0, 0), 0f, flags: TweenFlags.Backwards);
		Engine.Run(0.5f);
		Assert.Equal(2f, ui.transform.position.x, 1);
		Assert.Equal(0f, game.transform.position.x);
		Assert.Equal(4f, now.transform.position.x);
		Assert.Equal(0f, never.transform.position.x);
		// At half speed a second of frames is half a second of game time.
		Time.timeScale = 0.5f;
		Engine.Run(1f);
		Assert.Equal(2f, game.transform.position.x, 1);
	}

	// One-shot effects
	[Fact]
	public void A_requested_particle_plays_from_its_pool_and_returns_to_it()
	{
		StartGame();
		events.RequestOneShotParticle(OneShotParticles.SingleBoom, new Vector3(2, -3, 0));
		var ps = Find<ParticleSystem>("particle_SingleBoom(Clone)");
		// The burst is found by its clone name, already playing at the requested point.
		Assert.True(ps.isPlaying);
		Assert.Equal(new Vector3(2, -3, 0), ps.transform.position);
		Engine.Run(1.1f);
		Assert.False(ps.gameObject.activeSelf);
		events.RequestOneShotParticle(OneShotParticles.SingleBoom, Vector3.zero);
		// Once the effect has finished and been deactivated, the next request reuses the very same
		// instance rather than making one.
		Assert.Same(ps, Find<ParticleSystem>("particle_SingleBoom(Clone)"));
	}

	[Fact]
	public void An_empty_particle_pool_makes_another_and_keeps_it()
	{
		StartGame();
		ParticleSystem[] Burst()
		{
			// Five requests within one frame exhaust the pool, so five instances exist.
			for (int i = 0; i < 5; i++) events.RequestOneShotParticle(OneShotParticles.SingleBoom, Vector3.zero);
			return Object.FindObjectsOfType<ParticleSystem>().Where(p => p.name == "particle_SingleBoom(Clone)").ToArray();
		}
		var first = Burst();
		Assert.Equal(5, first.Length);
		Engine.Run(1.1f);
		// After all five return, a second burst of five uses exactly the same instances, so none
		// were made and the grown pool was kept.
		Assert.True(first.ToHashSet().SetEquals(Burst()));
	}

	// Player looks
	[Fact]
	public void Thrusters_bob_spin_light_and_air_drop_follow_the_players_state()
	{
		StartGame();
		// 1000 gold pays for supply I, which gives the air drop checked at the end.
		profile_manager.PlayerProfile.Metrics.AddCurrentGold(1000);
		profile_manager.PlayerProfile.Stats.PurchaseUpgrade(Upgrades.so_15_supply_I);
		Run();
		var th = Find<player_thrusters>();
		Assert.True(th.Normal1.isPlaying && !th.Fast1.isPlaying);
		events.PlayerHitSpeedUp();
		Engine.Step();
		Assert.True(th.Fast1.isPlaying && !th.Normal1.isPlaying);

		Transform bob = Find<player_modelbob>().transform, spin = Find<player_modelrotation>().transform;
		Vector3 y = bob.localPosition; Quaternion r = spin.localRotation;
		Engine.Step();
		Assert.NotEqual(y.y, bob.localPosition.y);
		Assert.NotEqual(r.z, spin.localRotation.z);

		var light = Find<player_light_green>().GetComponent<Renderer>().material;
		// The green light is black while oxygen is full and turns green once any oxygen is lost.
		Assert.True(light.color == Color.black);
		player_oxygen.Oxy.ReduceOxygen(1);
		Engine.Step();
		Assert.True(light.color == Color.green);

		var drop = Find<player_airdrop>().TheParticle;
		events.PlayerRanOutOfAir();
		Assert.True(drop.isPlaying);
		// Within 1.6 s the drop has finished and the fader is back at full alpha.
		Engine.Run(1.6f);
		Assert.False(drop.isPlaying);
		Assert.Equal(1f, Find<player_fader>().GetComponent<Renderer>().material.color.a); // faded back in after the rescue
	}

	// Render helpers
	[Fact]
	public void The_mask_and_post_effects_switch_off_on_end_screens_and_on_when_the_player_appears()
	{
		Play();
		var post = Find<PostProcessBase>();
		var mask = Find<Render_Mask>();
		Die();
		// A death switches off both the post effect and the mask, and the mask camera no longer
		// exists.
		Assert.False(post.enabled || mask.enabled);
		Assert.Null(Find<Camera>("Mask-Camera"));
		Request(GameStates.prepare_game, 0.5f);
		// Half a second after prepare_game the state is playerappearing, and both effects are back
		// on with the mask camera rebuilt.
		Assert.Equal(GameStates.playerappearing, StateManager.CurrentGameState);
		Assert.True(post.enabled && mask.enabled);
		Assert.NotNull(Find<Camera>("Mask-Camera"));
	}

	// Debug overlay
	[Fact]
	public void The_debug_overlay_shows_the_debug_lines()
	{
		StartGame();
		events.RequestAdPlay();
		Engine.Step();
		// On a fresh profile nothing has been spent, so the multiplier-1 reward is the 50 minimum,
		// which the overlay lists among its labels.
		Assert.Contains(" reward for multiplier 1 was 50", GUI.Labels);
		Assert.Contains(GUI.Labels, l => l.StartsWith("2D resolution is "));
		Assert.Contains("Player touches count is 0 and Horry is set to 0", GUI.Labels);
	}

	// Level authoring
	[Fact]
	public void A_generated_chunk_is_stored_as_data_and_rebuilt_and_a_wide_cloud_gets_one_cloud_per_3_units()
	{
		// Scene 2 holds the level authoring objects instead of the game.
		Engine.LoadScene(2);
		var gen = Find<level_chunk_generator>("chunk_editor");
		Press("chunk_editor", "BuildEditorLevel");
		Press("chunk_editor", "PopulateChunk");
		var built = Children<platform_configuration>(gen);
		var states = built.Select(t => (int)t.StartState).ToArray();
		// 80 tiles are 5 rows of 16; the random fill leaves at least one tile missing.
		Assert.Equal(80, states.Length);
		Assert.Contains((int)TileStates.missing, states);

		var chunk = gen.GetComponent<level_chunk>();
		Press("chunk_editor", "GhostChunk");
		Assert.Empty(Children<platform_configuration>(gen));
		// GhostChunk removes every tile object and stores their start states in the flat
		// PlatformStates array and, row by row, in PlatformStatesA, whose entry 1 holds tiles 16
		// to 31.
		Assert.Equal(states, chunk.PlatformStates);
		Assert.Equal(states.Skip(16).Take(16), chunk.PlatformStatesA[1].Columns);
		Press("chunk_editor", "ResurrectChunk");
		var rebuilt = Children<platform_configuration>(gen);
		// ResurrectChunk rebuilds the tiles from the stored data with the same states, names and
		// local positions, in the same order.
		Assert.Equal(states, rebuilt.Select(t => (int)t.StartState));
		Assert.Equal(built.Select(t => t.name), rebuilt.Select(t => t.name));
		Assert.Equal(chunk.PlatformPositions, rebuilt.Select(t => t.transform.localPosition));

		var cloud = Find<hazard_v2>("editor_cloud");
		Press("editor_cloud", "SetHazardSize");
		Press("editor_cloud", "SetHazardSize");
		// Two presses still give only two extra clouds, at x 4.5 and 7.5, three units apart, so
		// with the cloud's own renderer it has three.
		Assert.Equal(new[] { 4.5f, 7.5f }, cloud.AdditionalClouds.Select(c => c.transform.localPosition.x));
		Assert.Equal(3, Children<Renderer>(cloud).Length);
	}
}
