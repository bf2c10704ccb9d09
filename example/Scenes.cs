// The game's scenes, built in code from the game's own components with the values a scene would set:
// scene 0 the loading screen, scene 1 the game, scene 2 the level designer's chunk. UI objects sit in the UI camera's units (0..width, 0..height).
using System;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Game;
using JALVOTOR.Buffers;
using JALVOTOR.ImageEffects;
using GS = GameStates;
using static Build;

/// <summary>
/// Builds each scene as a callback the engine runs on load. Setup must run once before
/// Engine.LoadScene, because the builders read Prefabs fields.
/// </summary>
public static class Scenes
{
	/// <summary>Builds the prefabs and registers both scenes with the engine.</summary>
	public static void Setup()
	{
		// Prefabs must be created first: each scene builder reads Prefabs fields when the scene
		// loads.
		Prefabs.Create();
		Engine.RegisterScene(0, Scene0);
		Engine.RegisterScene(1, Scene1);
		Engine.RegisterScene(2, Scene2);
	}

	public static void Scene0()
	{
		// The loading camera sits at z -10, with the logo and text 120 above and below the centre.
		Obj("Main Camera", null, 0, 0, -10).Add<Camera>().gameObject.tag = "MainCamera";
		var logo = Obj("logo", null, 0, 120); logo.Add<tk2dSprite>();
		var text = Obj("loading_text", null, 0, -120); text.Add<tk2dTextMesh>(t => t.text = "Loading...");
		Obj("LoadingScreen").Add<LoadingScreen>(l => { l.Logo = logo; l.Text = text; l.animType = LeanTweenType.easeOutCubic; });
	}

	/// <summary>
	/// Doubled, these give a UI of 2000 by 1136, the height the touch buttons use.
	/// </summary>
	const float X = 1000, Y = 568; // the middle of the UI

	public static void Scene1()
	{
		// Managers. profile_manager wakes first: everything after reads the profile.
		Obj("ProfileManager").Add<profile_manager>();
		Obj("StateManager").Add<StateManager>();
		// PCBuild makes the keyboard and mouse input that Program feeds reach the game.
		Obj("InputMaster").Add<input_master>(i => i.PCBuild = true);
		Obj("AudioClips").Add<AudioClips>();
		var mats = Obj("Materials");
		// Four material colours and two side wall materials are what manager_materials and the
		// grunge keeper have to pick from.
		mats.Add<manager_materials>(m => m.ColourList = new[] { Color.white, Color.red, Color.green, Color.blue });
		BackMaterials(mats);
		mats.Add<level_grungematerials_keeper>(m => m.SideWallMaterialList = Mats(2));
		// The same names the ship models were registered under as PlayerModels/ resources.
		Obj("ModelManager").Add<player_model_manager>(m => m.ModelNames = Prefabs.Ships);

		// The camera and its effects.
		var cam = Obj("Main Camera", null, 0, 0, -21); cam.tag = "MainCamera";
		cam.Add<Camera>(); cam.Add<TweenEngine>(); cam.Add<Camera_resetonplayerdeath>();
		var post = cam.Add<PostProcessBase>(); var mask = cam.Add<Render_Mask>();
		// post and mask are the same component instances that the Debug object below also
		// receives.
		cam.Add<hack_enablelightOnStates>(h => { h.ElementToEnable = post; h.ElementToAlsoEnable = mask; });
		var ads = Obj("Ads"); ads.Add<ads_admanager>();

		// The UI camera and the screens.
		var ui = Obj("UI"); ui.tag = "UICamera";
		var uicam = ui.Add<tk2dCamera>();
		ui.Add<UI_SetUICameraWidth>(u => u.cammycamera = uicam);
		ui.Add<UIcam_relativeMeasures>(u => u.cam = uicam);
		Obj("Debug").Add<htcdebugcode>(d => { d.ElementToEnable = post; d.ElementToAlsoEnable = mask; d.UICam = uicam; });
		// An anchor placed at the UI's middle.
		Obj("middle_center", ui, X, Y).Add<UI_middleCenterTransform>();
		Hud(ui, uicam);
		Menus(ui);
		// The campaign and endless death screens each appear on their own death state.
		var death = Panel("deathscreen", ui, new[] { GS.deathscreen });
		var deathEndless = Panel("deathscreen_endless", ui, new[] { GS.randomgame_deathscreen });
		DeathScreen<screen_deathscreen>(death, "You were lost in the well");
		DeathScreen<screen_deathscreen_endless>(deathEndless, "The pit took you");
		Text(Panel("winscreen", ui, new[] { GS.winScreen }), "win_title", 0, 300, "Relic recovered! The gold is yours.");
		// The ad offer text is a direct child of the UI, and the reward controller receives it as
		// its only component.
		var offer = Text(ui, "ad_offer", X, 150, "Watch an ad for gold (keypad0)").gameObject;
		ads.Add<ads_adrewardcontroller>(a => a.TheComponents = new[] { offer });
		Options(ui);
		// The arguments are prefab, queue time, cleanup time and starting count: top keeps 4
		// ready, bottom 2, large 2 with slower timings, and tutorial 1 with no queue delay.
		Queue<ui_notification_queue_top>(ui, Prefabs.Notice, 0.5f, 1.5f, 4);
		Queue<ui_notification_queue_bottom>(ui, Prefabs.Notice, 0.5f, 1.5f, 2);
		Queue<ui_notification_queue_large>(ui, Prefabs.NoticeLarge, 2.5f, 3, 2);
		Queue<ui_notification_queue_tutorial>(ui, Prefabs.NoticeTutorial, 0, 5, 1);
		// The level, after the screens: its state requests come inside a state's broadcast, which the screens have
		// heard by then. Generator, streaming, keepers; the spawn point on floor 0's middle.
		var spawn = Obj("PlayerSpawn", null, 0, 0.2f);
		spawn.Add<instantiate_player>(i => i.PlayerPrefab = Prefabs.Player);
		var lg = Obj("LevelGenerator"); lg.tag = "Level_Generator";
		lg.Add<level_generator_controller>(c => c.Instantiator = spawn);
		lg.Add<level_generator>(g => {
			// The tile size (1, 1.5, 1) matches Prefabs' tiles: 1 wide and 1.5 apart.
			g.TrainingChunk = Prefabs.Training; g.DefaultTileSize = new Vector3(1, 1.5f, 1); g.DefaultHazard = Prefabs.Cloud;
			g.LevelHazards = new[] { Prefabs.TurretToxic, Prefabs.TurretDeadly, Prefabs.Mine, Prefabs.Gas };
			g.LevelPickups = new Pickups { PointsPickup = Prefabs.Points, AirPickup = Prefabs.Air, SpeedPickup = Prefabs.Speed }; });
		lg.Add<level_gameplay_gen>();
		lg.Add<level_tile_keeper>(k => { k.LeftTilePrefab = Prefabs.TileLeft; k.MidTilePrefab = Prefabs.TileMid; k.RightTilePrefab = Prefabs.TileRight; k.DesignedChunks = Prefabs.Chunks; });
		lg.Add<level_relic_keeper>(k => k.FinalRelics = Prefabs.Relics);
		lg.Add<level_prop_keeper>(k => k.PropPrefabs = Prefabs.Props);
		lg.Add<level_mine_keeper>(k => k.MinePrefab = Prefabs.Mine);
		lg.Add<level_pickup_masterbob>();
		var pk = Obj("PickupsKeeper");
		pk.Add<level_pickups_keeper>(k => {
			// Indices follow Prefabs.Graphics' name order: 0 coin, 1 bigcoin, up to 8 airbubble
			// and 9 turbo.
			var g = Prefabs.Graphics;
			k.CoinsPrefab = g[0]; k.BigCoinsPrefab = g[1]; k.GoldPrefab = g[2]; k.BigGoldPrefab = g[3]; k.DiamondsPrefab = g[4];
			k.BigDiamondsPrefab = g[5]; k.PlatinumPrefab = g[6]; k.BigPlatinumPrefab = g[7]; k.AirPrefab = g[8]; k.TurboPickupPrefab = g[9]; });
		pk.Add<pickup_manager>();
		// The sounds pair by index with the particles: BubblesExplosion plays OxygenBoom, the two
		// middle ones play none, and SingleBoom plays SingleBoom.
		var sfx = new[] { OneShotSFX.OxygenBoom, OneShotSFX.none, OneShotSFX.none, OneShotSFX.SingleBoom };
		for (int i = 0; i < 4; i++)
			Obj("Particles_" + (OneShotParticles)i).Add<level_particle_keeper>(k => {
				k.ParticlePoolType = (OneShotParticles)i; k.ParticlePrefab = Prefabs.Particles[i]; k.ParticleDuration = 1; k.ParticlePoolStartSize = 4; k.SoundEffect = sfx[i]; });

		Obj("EndlessGenerator").Add<level_endless_generator>(e => {
			// The endless generator builds on prepare_randomgame and plays on play_randomgame, the
			// same play state player_death_endless watches.
			e.MinEmptyTileChance = 0.4f; e.MaxEmptyTileChance = 0.6f; e.DeadlyTileChance = 0.3f; e.DeadlyTurretChance = 0.3f;
			e.PickupChance = 0.3f; e.CoinToTurboChance = 0.1f; e.TurboPickup = Prefabs.Speed; e.DeatlyTurretPrefab = Prefabs.TurretDeadly;
			e.PlayerPrefab = Prefabs.PlayerEndless; e.CoinPickup = Prefabs.Coin3;
			e.TilePrefab = Prefabs.EndMid; e.TilePrefabLeft = Prefabs.EndLeft; e.TilePrefabRight = Prefabs.EndRight;
			e.GenerationState = GS.prepare_randomgame; e.ActiveState = GS.play_randomgame; });
	}

	// The level designer's scene: a chunk generator on a chunk (pressed as the editor's buttons would: BuildEditorLevel,
	// PopulateChunk, GhostChunk, ResurrectChunk) and a wide cloud to size (SetHazardSize).
	public static void Scene2()
	{
		// The designer scene gets its own camera and back materials, because its tiles' back
		// selectors read them.
		Obj("Main Camera", null, 0, 0, -21).Add<Camera>().gameObject.tag = "MainCamera";
		BackMaterials(Obj("Materials"));
		var chunk = Obj("chunk_editor");
		chunk.Add<level_chunk_generator>(g => {
			g.LeftMostPlatforms = new[] { Prefabs.TileLeft }; g.MiddlePlatforms = new[] { Prefabs.TileMid }; g.RightMostPlatforms = new[] { Prefabs.TileRight };
			g.DefaultTileSize = new Vector3(1, 1.5f, 1); g.PickUps = new[] { Prefabs.Points }; });
		// Five floors are set for the chunk generator's presses to work on.
		chunk.Add<level_chunk>(c => c.Floors = 5);
		// The cloud is a copy named editor_cloud so Program's press and look commands can find it.
		// Setting its width to 7 leaves Prefabs.Cloud at 3.
		var cloud = UnityEngine.Object.Instantiate(Prefabs.Cloud); cloud.name = "editor_cloud";
		cloud.GetComponent<hazard_v2>().HazardWidth = 7;
	}

	// The tiles' background materials, read by every tile's platform_back_selector.
	static void BackMaterials(GameObject mats) =>
		mats.Add<level_back_materialManager>(m => { m.BackMaterialList = Mats(3); m.BackMaterialList2 = Mats(3); m.BackMaterialList3 = Mats(3); });

	// In-game display: gold, oxygen, dash and shield lights, overlays, hints and the on-screen control buttons.
	static void Hud(GameObject ui, tk2dCamera uicam)
	{
		// The score text mesh is added to the score object itself, inside the setter.
		Obj("score", ui, X, 1080).Add<screen_gamescore>(s => s.ScoreDisplay = s.gameObject.AddComponent<tk2dTextMesh>());
		var oxy = Obj("oxygen", ui, 300, 1080); oxy.tag = "OxygenDisplay";
		// The oxygen bar starts full.
		oxy.Add<tk2dUIProgressBar>(b => b.Value = 1);
		oxy.Add<UI_oxygenresizer>(r => { r.TheBackground = Obj("oxygen_back", oxy).Add<tk2dSlicedSprite>(); r.TheBar = Obj("oxygen_bar", oxy).Add<tk2dClippedSprite>(); });
		var warn = Obj("oxygen_warning", ui, 300, 1020);
		// The warning fades from fully transparent red to opaque red over 1 second.
		warn.Add<ui_oxygen_danger>(d => { d.Warning = warn.AddComponent<tk2dSlicedSprite>(); d.oxygenalarm = warn.AddComponent<AudioSource>(); d.StartColour = new Color(1, 0, 0, 0); d.EndColour = Color.red; d.FadeTime = 1; });
		// The three displays share one position, and each is tagged with its own name.
		foreach (var tag in new[] { "DashDisplay", "ShieldDisplay", "ShieldBackDisplay" }) Rend(Obj(tag, ui, 1700, 1080)).tag = tag;
		var blood = Rend(Obj("blood_overlay", ui, X, Y));
		blood.Add<tk2dSprite>(s => s.color = Color.red);
		// The red overlay pulses between 0.2 and 0.5 alpha every 0.5 seconds.
		blood.Add<screen_bloodoverlay>(b => { b.MinAlphaValue = 0.2f; b.MaxAlphaValue = 0.5f; b.PulseDuration = 0.5f; });
		Obj("danger_icons", ui).Add<ui_danger_icon_manager>(d => { d.cam = uicam; d.IconPrefab = Prefabs.Icon; });
		Obj("tap_check", ui).Add<screen_checkOptionsButtonTap>();
		Obj("hint_toxic", ui).Add<hint_toxic_cloud_warning>(h => h.CloudWarning = "Toxic clouds drain your air!");
		var hint = Obj("hint_controls", ui);
		hint.Add<hint_controlsreminder>(h => {
			// The strings are set first because the reminder texts below read them. ButtonsString
			// gets no text object of its own.
			h.HalvesString = "Tap left to turn, right to dash"; h.TiltString = "Tilt to steer, tap to dash"; h.ButtonsString = "Use the buttons";
			h.HalvesReminder = Mover(Text(hint, "hint_halves", X, 300, h.HalvesString).gameObject, UIAnimMovePositions.down, UIAnimMovePositions.down);
			h.TiltReminder = Mover(Text(hint, "hint_tilt", X, 300, h.TiltString).gameObject, UIAnimMovePositions.down, UIAnimMovePositions.down); });
		hint.Add<ui_uicontrolshint_startgame>();
		// The buttons control method's touch buttons: turn left, turn right, dash (each a third of the screen).
		float w = 673;
		Touch<UIButton_gfx_direction>(ui, "button_left", 0, w, GS.play_game).theDirection = -1;
		Touch<UIButton_gfx_direction>(ui, "button_right", w, w, GS.play_game).theDirection = 1;
		Touch<UIButton_gfx_dash>(ui, "button_dash", 2 * w, w, GS.play_game);
		Touch<UIButton_dash>(ui, "button_dash_endless", 2 * w, w, GS.play_randomgame);
	}

	static T Touch<T>(GameObject ui, string name, float x, float w, GS state) where T : UIButton_basic
	{
		var b = Obj(name, ui, x, 0);
		// pressed and released are built for every button, but for UIButton_dash they are not
		// assigned to it.
		var on = Obj("pressed", b); var off = Obj("released", b);
		var c = b.Add<T>(t => { t.ButtonWidth = w; t.ButtonHeight = 1136; t.ButtonActiveState = state; t.ControlMethod = ControlMethods.buttons; });
		// Fill needs public fields EnabledButton and DisabledButton on the button's runtime type.
		if (!(c is UIButton_dash)) Fill(c, "EnabledButton", on, "DisabledButton", off);
		return c;
	}

	// The menu screens: welcome, level pick (difficulty), the run's relic, the hangar (upgrades), ships, endless.
	static void Menus(GameObject ui)
	{
		var welcome = Panel("welcome", ui, new[] { GS.welcome_screen });
		welcome.Add<tk2dSprite>(); welcome.Add<UIAnim_fade>(); welcome.Add<UIAnim_scale>(); welcome.Add<UIAnim_enabler>(); welcome.Add<UIAnim_disabler>();
		Text(welcome, "welcome_title", 0, 200, "Down the well: salvage what you can");
		// The hint lists the state names a player types after "state".
		Text(welcome, "welcome_hint", 0, 0, "play: prepare_game, endless: prepare_randomgame, hangar, ships");

		// Level select shows on both shop states. shop_real also shows the hangar panel, which is
		// listed for it too.
		var pick = Panel("levelselect", ui, new[] { GS.shop_display, GS.shop_real });
		var area = Obj("difficulty_area", pick, 0, 100);
		// The three difficulty texts sit at x 0, 640 and 1280. LevelValues are the area offsets
		// that bring each one to the centre, so medium at 640 needs the area at -640.
		foreach (var (n, i) in new[] { "Easy: 50 floors", "Medium: 100 floors", "Hard: 200 floors" }.Select((n, i) => (n, i))) Text(area, "difficulty_" + (i + 1), 640 * i, 0, n);
		var sel = pick.Add<screen_difficultyselection>(s => { s.area = area.transform; s.LevelValues = new[] { 0f, -640, -1280 };
			s.LeftArrow = Obj("arrow_left", pick, -400, 100); s.RightArrow = Obj("arrow_right", pick, 400, 100); });
		foreach (var d in new[] { RightORLeft.left, RightORLeft.right })
			Obj("difficulty_" + d, pick, d == RightORLeft.left ? -400 : 400, 100).Add<screen_difficultyselection_button>(b => { b.diff = sel; b.Direction = d; });
		var last = Obj("last_difficulty", pick, 0, -100); last.Add<tk2dUIScrollableArea>();
		last.Add<screen_lastselecteddifficulty>(l => l.LevelValues = new[] { 0f, 0.5f, 1 });
		// The two back elements each get the same three positions, 300 apart.
		var backs = Enumerable.Range(0, 2).Select(i => Obj("difficulty_back_" + i, pick, 0, -200).Add<ui_difficultyselectionscreen_backelement>(b =>
			b.positions = new[] { new Vector3(0, 0, 0), new Vector3(-300, 0, 0), new Vector3(-600, 0, 0) })).ToArray();
		pick.Add<ui_difficultyselectionscreen_manager>(m => m.elements = backs);

		var run = Obj("run_relic", ui, X, Y);
		run.Add<UI_loadingscreen>(l => {
			// There is one display per final relic, named after it and parented to the background.
			var back = l.RelicBackground = Obj("relic_back", run); l.RelicDisplays = Prefabs.Relics.Select(r => Obj(r.name, back)).ToArray();
			l.RelicName = Text(back, "relic_name", 0, 100); l.RelicDescription = Text(back, "relic_description", 0, 40);
			l.PlayButton = Obj("play_button", run); l.PSA = Text(run, "relic_tap", 0, -40, "Find this relic at the bottom. Tap to start").gameObject;
			// The run screen resets on playerappearing.
			l.ResetState = GS.playerappearing; });
		var endless = Obj("endless_ready", ui, X, Y);
		endless.Add<UI_loadingscreen_endless>(l => { l.PlayButton = Text(endless, "endless_play", 0, 0, "The pit is ready: play_randomgame").gameObject; l.EnableState = GS.randomgame_ready; });

		var hangar = Panel("hangar", ui, new[] { GS.shop_real, GS.hangar_only });
		var chains = new (string, Upgrades, Upgrades)[] {
			("tanks", Upgrades.so_01_tanks_I, Upgrades.so_05_tanks_V), ("recycling", Upgrades.so_06_recycling_I, Upgrades.so_07_recycling_II),
			("filters", Upgrades.so_06_filters_I, Upgrades.so_07_filters_III), ("magnet", Upgrades.so_08_magnet_I, Upgrades.so_10_magnet_III),
			("sellverb", Upgrades.so_11_sellverb_I, Upgrades.so_14_sellverb_V), ("supply", Upgrades.so_15_supply_I, Upgrades.so_17_supply_III),
			("weight", Upgrades.so_18_weight_I, Upgrades.so_20_weight_III), ("dash", Upgrades.so_21_dash_I, Upgrades.so_23_dash_III),
			("recharge", Upgrades.so_24_recharge_I, Upgrades.so_25_recharge_II), ("radar", Upgrades.so_26_radar_I, Upgrades.so_29_radar_IV),
			("speed", Upgrades.so_30_speed_I, Upgrades.so_31_speed_II), ("autofix", Upgrades.so_32_autofix_I, Upgrades.so_34_autofix_III) };
		for (int i = 0; i < chains.Length; i++)
		{
			var (n, a, z) = chains[i];
			// Four buttons per row, 450 apart, from x -675 to 675, with rows 200 apart starting at
			// y 250. For example, i = 5 gives (-225, 50).
			var b = Obj("upgrade_" + n, hangar, 450 * (i % 4) - 675, 250 - 200 * (i / 4));
			b.Add<button_buyUpgrades>(u => {
				// Subtracting the two enum values gives an int count, so the range holds every
				// Upgrades value numerically from the first upgrade to the last inclusive.
				u.ButtonUpgrades = Enumerable.Range((int)a, z - a + 1).Select(k => (Upgrades)k).ToArray();
				u.BuyButton = Text(b, n + "_name", 0, 40); u.Description = Text(b, n + "_description", 0, 0); u.Price = Text(b, n + "_price", 0, -40);
				u.NormalBackground = Obj("can_buy", b); u.CantAffordBackground = Obj("cant_afford", b); u.NoMoreBackGround = Obj("sold_out", b); });
		}
		var single = Obj("upgrade_radar_single", hangar, 0, -400);
		// A separate single-upgrade button covers only Radar I.
		single.Add<button_buyUpgrade>(u => { u.RelevantUpgrade = Upgrades.so_26_radar_I; u.BuyButton = Text(single, "radar_single", 0, 0, "Radar I"); });
		Text(hangar, "hangar_back", 800, -450, "Back").gameObject.Add<button_hangarRequestReturn>();
		// The coin blinks only in hangar_only, twice per its frequency unit.
		Rend(Obj("hangar_coin", hangar, 800, 450)).Add<UI_HangarCoinBlinkder>(c => { c.ActiveState = GS.hangar_only; c.BlinkFrequency = 2; });

		var ships = Panel("ships", ui, new[] { GS.player_model_select_screen });
		var buy = Text(ships, "ship_buy", 0, -300).gameObject;
		// The buy button's text is the mesh Text created, and its sprite is added to the same
		// object.
		buy.Add<button_SelectedModelPurchase>(s => { s.buttonText = buy.GetComponent<tk2dTextMesh>(); s.buttonSprite = buy.AddComponent<tk2dSlicedSprite>(); });
	}

	static void DeathScreen<T>(GameObject panel, string title) where T : MonoBehaviour
	{
		// A tiled sprite and its fade make the panel's backdrop.
		panel.Add<tk2dTiledSprite>(); panel.Add<UIAnim_fadetiled>();
		Text(panel, panel.name + "_title", 0, 300, title);
		var shop = Text(panel, panel.name + "_toshop", 0, -350, "Upgrades in reach: shop").gameObject;
		// Both state lists are empty arrays rather than null.
		Mover(shop, UIAnimMovePositions.down, UIAnimMovePositions.down).gameObject.Add<UIAnim_OnState_CheckMoney>(c => { c.OnGameStates = new GS[0]; c.StayOnGameStates = new GS[0]; });
		var c = panel.Add<T>();
		// y drops by 80 before each row, so the rows fall at 170, 90, 10, -70 and -150. Each label
		// at x -200 shares its y with the value at 200.
		float y = 250;
		foreach (var f in new[] { "RoundGold", "RescueTime", "MetresRolled", "MetresFallen", "TimesDashed" })
		{
			Text(panel, panel.name + "_" + f + "_label", -200, y -= 80, f + ":");
			// T must have a public tk2dTextMesh field with each of these names, or Fill fails.
			Fill(c, f, Text(panel, panel.name + "_" + f, 200, y));
		}
		Fill(c, "ToShopButton", shop.GetComponent<UIAnim_move>());
	}

	// The options button (pauses in play), its three option buttons and the option screens they open.
	static void Options(GameObject ui)
	{
		var kinds = new[] { OptionStates.sound, OptionStates.controls, OptionStates.about };
		// ToArray runs the lazy Select once, so each button is built a single time. The buttons
		// sit at x 1900 and y 950, 850 and 750.
		var buttons = kinds.Select((k, i) => {
			var b = Text(ui, "options_" + k, 1900, 950 - 100 * i, k.ToString()).gameObject;
			b.Add<button_requestOptionsStateChange>(r => r.RequestedState = k);
			b.Add<UI_optionbuttonselector>(s => { s.ActiveOptionState = k; s.OnState = Obj("on", b); s.OffState = Obj("off", b); });
			return Mover(b, UIAnimMovePositions.right, UIAnimMovePositions.right); }).ToArray();
		// The quit button sits below the three option buttons and slides from the right like them.
		var quit = Mover(Text(ui, "options_quit", 1900, 650, "Quit").gameObject, UIAnimMovePositions.right, UIAnimMovePositions.right);
		Text(ui, "options_button", 1900, 1080, "Options").gameObject.Add<button_OptionsButtons>(o => { o.ChildButtons = buttons; o.QuitButton = quit; });

		var sound = OptionPanel(ui, "sound_panel", OptionStates.sound);
		// Music's row is at y 100 and sfx's at -50. Each slider saves under its own name,
		// "music_slider" or "sfx_slider".
		foreach (var (n, v, i) in new[] { ("music", VolumeChanges.music, 0), ("sfx", VolumeChanges.sfx, 1) })
		{
			var bar = Obj(n + "_slider", sound, 0, 100 - 150 * i).Add<tk2dUIScrollbar>();
			var s = bar.gameObject.Add<UI_saveslidervalue>(u => { u.theBar = bar; u.VariableName = n + "_slider"; u.OptionStateToSet = OptionStates.sound; u.VolumeChange = v; });
			Text(sound, "mute_" + n, 300, 100 - 150 * i, "Mute " + n).gameObject.Add<ui_options_setslidertozero>(m => m.slider = s);
			var icon = Obj(n + "_icon", sound, -300, 100 - 150 * i);
			// The chained assignment gives the scrollbar and the icon the same new progress bar on
			// the icon object.
			icon.Add<UI_options_soundicons>(u => { u.TheBar = bar.ProgressBar = icon.AddComponent<tk2dUIProgressBar>(); u.OnSprite = Obj("on", icon); u.OffSprite = Obj("off", icon); u.EnabledOptionState = OptionStates.sound; });
		}
		var controls = OptionPanel(ui, "controls_panel", OptionStates.controls);
		foreach (var m in new[] { ControlMethods.tilt, ControlMethods.halves, ControlMethods.buttons })
		{
			// x follows the enum's numeric value. If tilt, halves and buttons are 0, 1 and 2, they
			// sit at -300, 0 and 300.
			var b = Text(controls, "control_" + m, 300 * (int)m - 300, 150, m.ToString()).gameObject;
			b.Add<UI_selectcontrolmethodbutton>(s => { s.ActiveMethod = m; s.OnState = Obj("on", b); s.OffState = Obj("off", b); });
		}
		var ct = Text(controls, "controls_text", 0, 0);
		// One text mesh shows whichever control text the selector picks.
		controls.Add<UI_controlstextSelector>(s => { s.theMesh = ct; s.TiltText = "Tilt the phone to steer"; s.HalvesText = "Left half turns, right half dashes"; s.ButtonsText = "Buttons: left, right, dash"; });
		var tilt = Obj("tilt_slider", controls, 0, -150).Add<tk2dUIScrollbar>();
		tilt.gameObject.Add<UI_tiltslidervalue>(t => { t.theBar = tilt; t.VariableName = "tilt_slider"; t.OptionStateToSet = OptionStates.controls; });
		var about = OptionPanel(ui, "about_panel", OptionStates.about);
		Text(about, "about_text", 0, 100, "A falling-ball salvage game");
		Text(about, "achievements", -200, -100, "Achievements").gameObject.Add<button_callAchievements>();
		Text(about, "leaderboards", 200, -100, "Leaderboards").gameObject.Add<button_callLeaderboards>();
	}

	static GameObject OptionPanel(GameObject ui, string name, OptionStates state)
	{
		// An option panel slides up both in and out and stays while its one option state holds.
		var p = Obj(name, ui, X, Y);
		Mover(p, UIAnimMovePositions.up, UIAnimMovePositions.up);
		p.Add<UIAnim_OnOptionState>(o => { o.OnOptionStates = new[] { state }; o.StayOnOptionStates = new[] { state }; });
		// Closing from within the option: a request for none, which also ends the options button's pause.
		Text(p, name + "_close", 0, -300, "Close").gameObject.Add<button_requestOptionsStateChange>(r => r.RequestedState = OptionStates.none);
		return p;
	}

	static void Queue<T>(GameObject ui, GameObject prefab, float time, float cleanup, int start) where T : ui_notification_queue
	{
		// The queue object is named after its queue class.
		Obj(typeof(T).Name, ui).Add<T>(q => { q.QueuePrefab = prefab; q.QueueTime = time; q.QueueCleanupTime = cleanup; q.StartingNotifications = start; });
	}

	// A screen that slides in from the right on its states and out to the left on the others.
	static GameObject Panel(string name, GameObject ui, GS[] on)
	{
		var p = Obj(name, ui, X, Y);
		Mover(p, UIAnimMovePositions.right, UIAnimMovePositions.left);
		// StayOnGameStates is an empty array, not null.
		p.Add<UIAnim_OnState>(s => { s.OnGameStates = on; s.StayOnGameStates = new GS[0]; });
		return p;
	}

	static UIAnim_move Mover(GameObject g, UIAnimMovePositions from, UIAnimMovePositions to) =>
		g.Add<UIAnim_move>(m => { m.MoveTime = 0.4f; m.MoveFrom = from; m.MoveTo = to; });

	static tk2dTextMesh Text(GameObject parent, string name, float x, float y, string text = "") =>
		Obj(name, parent, x, y).Add<tk2dTextMesh>(t => t.text = text);

	/// <summary>
	/// Each call makes n new materials, so no two lists share one.
	/// </summary>
	static Material[] Mats(int n) => Enumerable.Range(0, n).Select(i => new Material((Shader)null)).ToArray();
}

/// <summary>Small builders shared by the scenes, the prefabs and tests.</summary>
public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		// Parenting comes before the position, so x, y and z are relative to the parent, or world
		// positions when there is none.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component
	{
		// The setter runs before Add returns, so the lambdas that capture loop variables or locals
		// see their current values.
		T c = g.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	/// <summary>A blank look: a Renderer with its own Material.</summary>
	public static GameObject Rend(GameObject g) { g.AddComponent<Renderer>().material = new Material((Shader)null); return g; }

	/// <summary>A box collider standing on the object, centre height cy, on the given layer.</summary>
	public static GameObject Box(GameObject g, float cy, float w, float h, int layer = 0)
	{
		var b = g.AddComponent<BoxCollider>();
		b.center = new Vector3(0, cy, 0); b.size = new Vector3(w, h, 1);
		// The whole object moves to the layer, 0 unless given.
		g.layer = layer;
		return g;
	}

	/// <summary>Sets fields by name, for components of different classes with the same fields.</summary>
	public static void Fill(object c, params object[] pairs)
	{
		// Pairs alternate between a field name and a value. An odd count runs past the end, a name
		// that is not a public field makes GetField return null, and a value of the wrong type
		// fails in SetValue.
		for (int i = 0; i < pairs.Length; i += 2) c.GetType().GetField((string)pairs[i]).SetValue(c, pairs[i + 1]);
	}
}
