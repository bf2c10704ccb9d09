// Boot, game flow, profile, shops, difficulty, campaign level, spawn and controls, and the rules they rest on.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BootAndMenuTests : GameTest
{
	/// <summary>
	/// Read anew on each use, so after NextRun it gives the profile that profile_manager holds for
	/// the new run.
	/// </summary>
	static profile Profile => profile_manager.PlayerProfile;

	// A tk2d button press as the start program delivers it.
	static void Press(string name, string method = null) => Program.Press(name, method);

	/// <summary>
	/// Clicks at fraction x of the screen width, halfway up, then steps once so the click is
	/// handled; 0.25 is the left half and 0.75 the right.
	/// </summary>
	static void Tap(float x) { Input.Click(new Vector3(Screen.width * x, Screen.height * 0.5f, 0)); Engine.Step(); }

	// A second run of the game: everything goes but the PlayerPrefs file.
	void NextRun()
	{
		Engine.Reset();
		// The game state and pause flag are static and would carry over; a state left at
		// initialize would make the new run's initialize request raise no change, as
		// Requesting_the_current_state_raises_no_change shows.
		StateManager.CurrentGameState = GameStates.none;
		StateManager.CurrentlyPaused = false;
		Scenes.Setup();
		StartGame();
	}

	// prepare_game until the player is shown; a tap starts play.
	void Spawn() => Request(GameStates.prepare_game, 1f);
	/// <summary>
	/// The tap moves playerappearing on to moveCameraToPlayer, and the second that follows lets the
	/// state reach play_game.
	/// </summary>
	void Play() { Spawn(); Tap(0.25f); Engine.Run(1f); }

	/// <summary>
	/// Counts the lines of text that contain part, so two "game services: connected" lines give 2.
	/// </summary>
	static int Count(string text, string part) => text.Split('\n').Count(l => l.Contains(part));

	[Fact]
	public void Boot_slides_logo_and_text_in_then_loads_the_game_and_connects_once()
	{
		var service = SA_Singleton<UM_GameServiceManager>.Instance;
		// Marked disconnected and not yet tried, so this boot makes a connection attempt.
		service.ConnectionSate = UM_ConnectionState.DISCONNECTED;
		LoadingScreen.TriedConnectingToGPlay = false;
		Engine.LoadScene(0);
		var text = Find<Transform>("loading_text");
		Assert.Equal(-140, text.position.y, 2);
		// At 2.4 s the logo has arrived but the game is not loaded; 0.2 s later it is.
		Engine.Run(2.4f);
		Assert.Equal(120, Find<Transform>("logo").position.y, 2);
		Assert.Null(Find<StateManager>());
		Engine.Run(0.2f);
		Assert.NotNull(Find<StateManager>());
		// A second boot, disconnected again but with TriedConnectingToGPlay left untouched; a
		// single "connected" line in all the output shows it did not connect again.
		service.ConnectionSate = UM_ConnectionState.DISCONNECTED;
		Engine.LoadScene(0);
		Engine.Run(3f);
		Assert.Equal(1, Count(Output, "game services: connected"));
	}

	[Fact]
	public void Game_flow_broadcasts_states_in_order_toggles_option_screens_and_pauses()
	{
		var heard = new System.Collections.Generic.List<GameStates>();
		// Records each announced state in order while the game starts and play begins.
		events.OnGameStateChanging += heard.Add;
		StartGame();
		Play();
		events.OnGameStateChanging -= heard.Add;
		Assert.Equal(new[] { GameStates.initialize, GameStates.prepare_game, GameStates.ready_to_instantiate, GameStates.playerappearing,
			GameStates.moveCameraToPlayer, GameStates.play_game }, heard);
		// Splitting "changing game state to: play_game" on spaces puts the state at index 4, so
		// the log must list the same states in the same order as the events.
		Assert.Equal(heard.Select(h => h.ToString()), Output.Split('\n').Where(l => l.StartsWith("changing game state to: ")).Select(l => l.Split(' ')[4]));

		// Pressing the same option button twice opens that option and then returns to none.
		Press("options_sound");
		Assert.Equal(OptionStates.sound, StateManager.CurrentOptionStates);
		Press("options_sound");
		Assert.Equal(OptionStates.none, StateManager.CurrentOptionStates);

		Press("options_button");
		Assert.True(StateManager.CurrentlyPaused);
		Press("options_button");
		Assert.False(StateManager.CurrentlyPaused);
		Input.PressKey(KeyCode.P); Engine.Step();
		Assert.True(StateManager.CurrentlyPaused);
		Input.PressKey(KeyCode.P); Engine.Step();
		Assert.False(StateManager.CurrentlyPaused);
		// Closing the controls panel by its close button, or by pressing its option button again,
		// ends the pause the options button began.
		Press("options_button"); Press("options_controls"); Press("controls_panel_close");
		Assert.False(StateManager.CurrentlyPaused);
		Press("options_button"); Press("options_controls"); Press("options_controls");
		Assert.False(StateManager.CurrentlyPaused);
	}

	[Fact]
	public void Profile_first_run_writes_defaults_and_the_next_run_reads_back_what_was_saved()
	{
		StartGame();
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentGold", -1));
		Assert.Equal(new[] { "Salvage_Express_Basic" }, PlayerPrefsX.GetStringArray("AcquiredModels"));
		Assert.Equal("Salvage_Express_Basic", PlayerPrefs.GetString("LastModelSelected"));
		Assert.False(PlayerPrefsX.GetBool("CompletedTraining"));
		// The saved upgrade flags hold 38 entries from the first run on.
		Assert.Equal(38, PlayerPrefsX.GetBoolArray("AcquiredUpgrades").Length);

		Profile.Metrics.AddCurrentGold(8000);
		Profile.Metrics.AddLifetimeGold(9000);
		Profile.Metrics.AddDashes(3);
		Profile.Metrics.AddCumulativeFall(42.5f);
		Profile.Stats.PurchaseUpgrade(Upgrades.so_01_tanks_I);
		Profile.Models.PurchasePlayerModel("Salvage_Express_Scout");
		Profile.Models.SetLastModelSelected("Salvage_Express_Scout");
		Profile.TrainingComplete();

		// Only what went through the PlayerPrefs file can reach the next run.
		NextRun();
		Assert.Equal(7900, Profile.Metrics.CurrentGold);
		Assert.Equal(9000, Profile.Metrics.CumulativeLifetimeGold);
		Assert.Equal(3, Profile.Metrics.LifetimeDashes);
		Assert.Equal(42.5f, Profile.Metrics.CumulativeMetresFallen);
		Assert.True(Profile.Stats.HasPurchasedUpgrade(Upgrades.so_01_tanks_I));
		Assert.Equal(1.1f, Profile.Stats.RequestMultiplier(UpgradeProperties.oxygen_tank_size), 3);
		Assert.Contains("Salvage_Express_Scout", Profile.Models.AcquiredModels);
		Assert.Equal("Salvage_Express_Scout", Profile.Models.LastModelSelected);
		Assert.True(Profile.CompletedTraining);
	}

	[Fact]
	public void Buying_an_affordable_upgrade_takes_its_price_and_advances_the_tier_until_sold_out()
	{
		StartGame();
		Profile.Metrics.AddCurrentGold(2000);
		Request(GameStates.hangar_only);
		var recycling = Find<Transform>("upgrade_recycling").GetComponent<button_buyUpgrades>();
		var magnet = Find<Transform>("upgrade_magnet").GetComponent<button_buyUpgrades>();
		Assert.True(recycling.NormalBackground.activeSelf);
		Assert.True(magnet.NormalBackground.activeSelf);
		Assert.True(Find<Transform>("hangar_coin").GetComponent<Renderer>().enabled);

		Press("upgrade_recycling"); Engine.Step();
		Assert.Equal(1500, Profile.Metrics.CurrentGold);
		Assert.Equal("Air Recycling II", recycling.BuyButton.text);
		Assert.Equal("1500G", recycling.Price.text);
		Assert.Equal(0.9f, Profile.Stats.RequestMultiplier(UpgradeProperties.oxygen_consumption_multiplier), 3);
		Assert.True(PlayerPrefsX.GetBoolArray("AcquiredUpgrades")[(int)Upgrades.so_06_recycling_I]);

		// The second press spends the 1500; the third finds the upgrade sold out and takes
		// nothing.
		Press("upgrade_recycling"); Engine.Step();
		Press("upgrade_recycling"); Engine.Step();
		Assert.Equal(0, Profile.Metrics.CurrentGold); // the last tier bought with exactly its price
		Assert.True(recycling.NoMoreBackGround.activeSelf);
		Assert.False(recycling.NormalBackground.activeSelf);
		// At 0 gold the magnet shows as unaffordable, and pressing it buys nothing.
		Assert.True(magnet.CantAffordBackground.activeSelf);
		Press("upgrade_magnet"); Engine.Step();
		Assert.Equal(0, Profile.Metrics.CurrentGold);
		Assert.False(Profile.Stats.HasPurchasedUpgrade(Upgrades.so_08_magnet_I));

		Press("hangar_back"); Engine.Step();
		Assert.Equal(GameStates.welcome_screen, StateManager.CurrentGameState);
	}

	[Fact]
	public void A_previewed_ship_bought_with_exactly_7500_gold_is_given_once_and_once_equipped_the_next_run_loads_it()
	{
		StartGame();
		// Exactly the Scout's price, so the purchase must succeed with the gold reaching 0.
		Profile.Metrics.AddCurrentGold(7500);
		Request(GameStates.player_model_select_screen);
		var button = Find<button_SelectedModelPurchase>();
		Assert.Equal("Equip", button.buttonText.text);
		events.RequestPlayerModelPreview("Salvage_Express_Scout");
		Engine.Step();
		// Previewing a model that is not owned turns the button from Equip to Buy.
		Assert.Equal("Buy", button.buttonText.text);

		Press("ship_buy"); Engine.Step();
		Assert.True(Profile.Models.HasPlayerModel("Salvage_Express_Scout"));
		Assert.Equal(0, Profile.Metrics.CurrentGold);
		Assert.Equal("Equip", button.buttonText.text);
		// Pressing again with the model owned equips it, takes no gold and moves on to
		// shop_display.
		Press("ship_buy"); Engine.Step();
		Assert.Equal(0, Profile.Metrics.CurrentGold);
		Assert.Equal(GameStates.shop_display, StateManager.CurrentGameState);

		NextRun();
		Spawn();
		// The spawned player comes from the equipped model, named with the clone suffix.
		Assert.NotNull(Find<Transform>("Salvage_Express_Scout(Clone)"));
		Assert.Null(Find<Transform>("Salvage_Express_Basic(Clone)"));
	}

	[Fact]
	public void Difficulty_arrows_pick_1_to_3_save_it_and_set_the_level_height()
	{
		StartGame();
		Request(GameStates.shop_display);
		Assert.Equal(1, PlayerPrefs.GetInt("LastSelectedDifficulty"));
		// At difficulty 1 the left arrow is absent, and at 3 the right one is.
		Assert.Null(Find<Transform>("arrow_left"));
		// Difficulty stops at 3: the third press from 1 changes nothing.
		for (int i = 0; i < 3; i++) { Press("difficulty_right"); Engine.Step(); }
		Assert.Equal(3, PlayerPrefs.GetInt("LastSelectedDifficulty"));
		Assert.Null(Find<Transform>("arrow_right"));
		Press("difficulty_left"); Engine.Step();
		Assert.Equal(2, PlayerPrefs.GetInt("LastSelectedDifficulty"));
		Spawn();
		// Difficulty 2 gives 100 floors, 0 to 99, which the campaign test relies on.
		Assert.Equal(100, Find<level_generator>().LevelHeight);
	}

	[Fact]
	public void Campaign_level_is_built_from_training_chunk_chunks_random_floors_and_final_relic_streamed_and_cleared_on_death()
	{
		PlayerPrefs.SetInt("LastSelectedDifficulty", 2);
		StartGame();
		var gen = Find<level_generator>();
		gen.LevelChunkChance = 0.5f; // arranged so that both chunks and random floors certainly occur
		Play();
		var training = Prefabs.Training.GetComponent<level_chunk>();
		// The first floors copy the training chunk's layout, column by column, across all 16
		// columns.
		for (int f = 0; f < training.Floors; f++)
			for (int w = 0; w < 16; w++) Assert.Equal(training.PlatformStatesA[f].Columns[w], gen.LevelTileMap[w, f]);
		Assert.Contains(Object.FindObjectsOfType<level_chunk>(), c => c.name != "chunk_training(Clone)");
		int random = gen.RandomFloors.Count(r => r);
		Assert.InRange(random, 1, 95);
		// The last floor, 99, is a solid row of tile 1.
		for (int w = 0; w < 16; w++) Assert.Equal(1, gen.LevelTileMap[w, 99]);
		// There is one level_prop per random floor.
		Assert.Equal(random, Object.FindObjectsOfType<level_prop>().Length);
		Assert.True(level_generator.CurrentLevelPickups.Count > training.PickupsList.Length);
		Assert.NotEmpty(Object.FindObjectsOfType<hazard_v2>());
		var relic = Assert.Single(level_generator.RelicsInLevel, r => r.isFinalRelic);
		// Floors lie 1.5 apart going down, so floor 99 is at −148.5 and the final relic, 0.3 above
		// it, is at −148.2.
		Assert.Equal(-1.5f * 99 + 0.3f, relic.transform.position.y, 2);

		// Gives the platform heights on floor f, within 0.01 of −1.5 × f; a full floor has 16.
		float[] Row(int f) => Object.FindObjectsOfType<platform_configuration>().Select(p => p.transform.position.y).Where(y => Mathf.Abs(y + 1.5f * f) < 0.01f).ToArray();
		Assert.Equal(16, Row(0).Length);
		Assert.Empty(Row(50));
		// y −43 is about floor 28.7; one step later floor 0 is gone and floor 50 is built, so only
		// floors near the player exist.
		player_controller.PlayerTransform.position = new Vector3(0, -43, 0);
		Engine.Step();
		Assert.Empty(Row(0));
		Assert.Equal(16, Row(50).Length);

		// Death removes every platform, prop, hazard, pickup and relic of the level.
		Request(GameStates.deathscreen);
		Assert.Empty(Object.FindObjectsOfType<platform_configuration>());
		Assert.Empty(Object.FindObjectsOfType<level_prop>());
		Assert.Empty(Object.FindObjectsOfType<hazard_v2>());
		Assert.Empty(level_generator.CurrentLevelPickups);
		Assert.Null(Find<pickup_relic>());
	}

	[Fact]
	public void After_prepare_game_the_player_appears_the_control_hint_shows_and_a_tap_starts_play()
	{
		StartGame();
		Spawn();
		var player = Find<player_controller>();
		Assert.NotNull(player);
		Assert.Equal(Find<instantiate_player>().transform.position, player.transform.position);
		Assert.Equal(GameStates.playerappearing, StateManager.CurrentGameState);
		// While the player appears, the hint sits at y 300; after play starts it has moved.
		Assert.Equal(300, Find<Transform>("hint_halves").localPosition.y, 1);
		Assert.Equal(level_relic_keeper.FinalRelicInfo.Name, Find<tk2dTextMesh>("relic_name").text);
		Assert.NotNull(Find<tk2dTextMesh>("relic_tap"));
		Tap(0.25f);
		Assert.Equal(GameStates.moveCameraToPlayer, StateManager.CurrentGameState);
		Engine.Run(1f);
		Assert.Equal(GameStates.play_game, StateManager.CurrentGameState);
		Assert.NotEqual(300, Find<Transform>("hint_halves").localPosition.y, 1);
		Assert.Null(Find<tk2dTextMesh>("relic_tap"));
	}

	[Fact]
	public void Taps_turn_and_dash_the_player_and_the_chosen_control_method_and_tilt_threshold_are_saved()
	{
		StartGame();
		Play();
		var player = Find<player_controller>();
		// play_game clears the direction: a left tap from rest starts right, the next one turns left.
		Tap(0.25f); Engine.Run(0.3f); Tap(0.25f); Engine.Run(0.3f);
		Assert.Equal(-1, player.ReturnCurrentDirection());
		// A tap on the right half dashes.
		Tap(0.75f);
		Assert.Equal(1, player_controller.NumberOfDashes);

		Press("control_tilt"); Engine.Step();
		Assert.Equal(ControlMethods.tilt, input_master.ControlMethod);
		// The control method is saved as its enum number.
		Assert.Equal((int)ControlMethods.tilt, PlayerPrefs.GetInt("ControlMethod", -1));
		Press("options_controls");
		// Opening and closing the controls panel around the slider change saves its value of 1.
		Find<Transform>("tilt_slider").GetComponent<tk2dUIScrollbar>().Value = 1;
		Press("options_controls");
		Assert.Equal(1f, PlayerPrefs.GetFloat("tilt_slider"));
		// 0.1 lies inside the default threshold (0.25) but beyond the one set (0.05).
		Engine.Run(0.3f);
		// A tilt of 0.1 to the right turns the player right, direction 1.
		Input.acceleration = new Vector3(0.1f, 0, 0);
		Engine.Step();
		Assert.Equal(1, player.ReturnCurrentDirection());

		// An on-screen button that was switched off and on again still hears the control change.
		var left = Find<UIButton_basic>("button_left");
		left.gameObject.SetActive(false); left.gameObject.SetActive(true);
		Press("control_buttons"); Engine.Step();
		Assert.Equal(ButtonStates.unpressed, left.ButtonState);
	}

	// Rules the tests above rest on.

	[Fact]
	public void Requesting_the_current_state_raises_no_change()
	{
		StartGame();
		int heard = 0;
		System.Action<GameStates> count = s => heard++;
		events.OnGameStateChanging += count;
		// StartGame has already reached initialize, so this request raises no event and adds no
		// log line.
		Request(GameStates.initialize);
		events.OnGameStateChanging -= count;
		Assert.Equal(0, heard);
		Assert.Equal(1, Count(Output, "changing game state to: initialize"));
	}

	[Fact]
	public void Closing_an_option_while_paused_unpauses_before_the_option_event()
	{
		StartGame();
		Play();
		Press("options_button");
		// The about option is opened while the options button keeps the game paused.
		events.RequestOptionStateChange(OptionStates.about);
		Assert.True(StateManager.CurrentlyPaused);
		bool pausedAtEvent = true;
		System.Action<OptionStates> check = s => pausedAtEvent = StateManager.CurrentlyPaused;
		events.OnOptionStateChanging += check;
		// The listener records the pause flag at the moment the close is announced.
		events.RequestOptionStateChange(OptionStates.none);
		events.OnOptionStateChanging -= check;
		Assert.Equal(OptionStates.none, StateManager.CurrentOptionStates);
		Assert.False(pausedAtEvent);
	}

	[Fact]
	public void Every_OnEnable_runs_before_the_first_Start_so_later_objects_hear_initialize()
	{
		StartGame();
		// The button can hold initialize only if it subscribed in OnEnable before a Start
		// requested that state.
		Assert.Equal(GameStates.initialize, Find<button_hangarRequestReturn>().LastStateUpdate);
	}

	[Fact]
	public void A_disabled_listener_stops_hearing_and_hears_again_once_enabled()
	{
		StartGame();
		var manager = Find<StateManager>().gameObject;
		// With the StateManager's object inactive, a request leaves the state at initialize.
		manager.SetActive(false);
		Request(GameStates.welcome_screen);
		Assert.Equal(GameStates.initialize, StateManager.CurrentGameState);
		manager.SetActive(true);
		Request(GameStates.welcome_screen);
		Assert.Equal(GameStates.welcome_screen, StateManager.CurrentGameState);
	}

	[Fact]
	public void A_fresh_profile_has_neutral_statistics_and_Air_Tanks_I_makes_the_tank_1_1()
	{
		StartGame();
		foreach (var p in new[] { UpgradeProperties.speed_multiplier, UpgradeProperties.oxygen_tank_size, UpgradeProperties.oxygen_consumption_multiplier,
			UpgradeProperties.hazard_consumption_multiplier, UpgradeProperties.dash_power })
			Assert.Equal(1f, Profile.Stats.RequestMultiplier(p));
		// Unlike the other multipliers, magnet range starts at 0, not 1.
		Assert.Equal(0f, Profile.Stats.RequestMultiplier(UpgradeProperties.magnet_range_multiplier));
		Profile.Metrics.AddCurrentGold(100);
		Profile.Stats.PurchaseUpgrade(Upgrades.so_01_tanks_I);
		Assert.Equal(1.1f, Profile.Stats.RequestMultiplier(UpgradeProperties.oxygen_tank_size), 3);
		Assert.Equal(0, Profile.Metrics.CurrentGold);
	}

	[Fact]
	public void With_nothing_saved_the_control_method_is_halves()
	{
		// A value other than the default is set first, so the test shows that start writes halves
		// rather than keeping the static value.
		input_master.ControlMethod = ControlMethods.buttons;
		StartGame();
		Assert.Equal(ControlMethods.halves, input_master.ControlMethod);
		Assert.True(Find<Transform>("control_halves").GetComponent<UI_selectcontrolmethodbutton>().OnState.activeSelf);
	}
}
