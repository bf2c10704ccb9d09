// Play in scene 1 as the start builds it, and the rules it rests on. The level is random
// below the training chunk (floors 0-3), so each test plays on the training floors and places what it needs there:
// floor 0 is the row at y 0 (tile columns 0-15 at x -8..7), the ball starts at x 0 and rolls right after the first tap.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Game;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests : GameTest, IDisposable
{
	readonly List<string> notes = new List<string>();
	readonly List<OneShotParticles> particles = new List<OneShotParticles>();
	readonly Action<string> note;
	readonly Action<OneShotParticles, Vector3> particle;

	public PlayTests()
	{
		note = notes.Add;
		particle = (p, _) => particles.Add(p);
		events.OnRequestingTopNotification += note;
		events.OnRequestingLargeNotification += note;
		events.OnRequestingOneShotParticle += particle;
	}

	public override void Dispose()
	{
		events.OnRequestingTopNotification -= note;
		events.OnRequestingLargeNotification -= note;
		events.OnRequestingOneShotParticle -= particle;
		base.Dispose();
	}

	/// <summary>Scene 1, a campaign level (prepare_game), the player spawned and a tap on the left half: play, the ball rolling right.
	/// before runs once scene 1 is up, before the level is built.</summary>
	void Play(Action before = null)
	{
		StartGame();
		before?.Invoke();
		Request(GameStates.prepare_game, 0.5f);
		Tap(false);
		Engine.Run(0.6f);
		Assert.Equal(GameStates.play_game, StateManager.CurrentGameState);
	}

	static void Tap(bool right) => Input.Click(new Vector3(Screen.width * (right ? 0.75f : 0.25f), Screen.height * 0.5f, 0));

	/// <summary>The live tile at column col of floor f.</summary>
	static platform_configuration Tile(int col, int f) =>
		Object.FindObjectsOfType<platform_configuration>().First(t => t.transform.position == new Vector3(col - 8, -1.5f * f, 0));

	/// <summary>A pickup of the game's kind T made at (x, y) with a look and a 0.8 box, set up before it wakes as a prefab's copy is.</summary>
	static T Put<T>(float x, float y = 0.3f, Action<T> set = null) where T : Component
	{
		var g = Build.Obj(typeof(T).Name, null, x, y);
		g.SetActive(false);
		var p = g.Add<T>(c => {
			if (c is pickup_base b) { b.CollisionDistance = 0.8f; b.PickupGraphics = Build.Rend(Build.Obj("look", g)); }
			set?.Invoke(c); });
		g.SetActive(true);
		return p;
	}

	static GameObject Place(GameObject prefab, float x, float y) => (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

	static float X => player_controller.PlayerPosition.x;
	static float Oxygen => player_oxygen.Oxy.OxygenSliderValue();
	static void Buy(Upgrades u) { profile_manager.PlayerProfile.Metrics.AddCurrentGold(profile_manager.AvailableUpgrades[(int)u].GoldCost); profile_manager.PlayerProfile.Stats.PurchaseUpgrade(u); }
	static string Text(string name) => Find<tk2dTextMesh>(name).text;

	// Movement
	[Fact]
	public void The_ball_rolls_falls_onto_platforms_stops_at_walls_turns_and_dashes_through_a_wall_it_can_smash()
	{
		Play();
		Engine.Run(2.1f);
		// Through the hole at x 5 onto floor 1's row (floor number 2), against the right edge's wall.
		Assert.Equal(2, player_controller.CurrentPlayerFloor);
		Assert.Equal(-1.5f, player_controller.PlayerPosition.y, 3);
		float stopped = X;
		Engine.Run(0.2f);
		Assert.Equal(stopped, X);
		Assert.InRange(X, 6.5f, 7.2f);
		Assert.True(player_controller.PlayerCumulativeMovement.x > 6.5f && player_controller.PlayerCumulativeMovement.y > 1.4f);

		// The first tap after play starts says "right" again (input_master clears its direction on play_game); the second turns.
		Tap(false); Engine.Step(); Engine.Step(); Tap(false);
		Engine.Run(3.5f);
		// Left, through the hole at x -4, and stopped by the training wall (level 1) at x -6.
		Assert.Equal(3, player_controller.CurrentPlayerFloor);
		Assert.InRange(X, -5.9f, -5f);
		Tap(true);
		Engine.Run(0.4f);
		Assert.True(X < -6.3f);
		Assert.Equal(1, player_controller.NumberOfDashes);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void A_dash_smashes_walls_up_to_its_power_so_a_level_2_wall_needs_Dash_Power_I(bool dashPowerI)
	{
		Play(() => { if (dashPowerI) Buy(Upgrades.so_21_dash_I); });
		var tile = Tile(10, 0);
		tile._midwall.GetComponent<wall_base>().WallLevel = 2;
		tile.SetState(TileStates.impassable_wall);
		Engine.Run(0.8f);
		Assert.InRange(X, 1.3f, 1.8f);
		Tap(true);
		Engine.Run(0.4f);
		Assert.Equal(dashPowerI, X > 2.2f);
	}

	[Fact]
	public void A_run_after_a_death_on_the_streaming_floor_starts_on_its_first_floors()
	{
		Play(() => player_controller.CurrentPlayerFloor = 30); // where the last run's ball died
		Assert.True(Tile(8, 0).gameObject.activeSelf);
	}

	// Pickups
	[Fact]
	public void Pickups_in_the_balls_way_give_speed_anti_gravity_immunity_oxygen_and_a_colour_gem_and_a_killer_kills()
	{
		var gems = new List<ScoreColours>();
		Action<ScoreColours> gem = gems.Add;
		events.OnCollectingColourGem += gem;
		Play(() => {
			Put<pickup_speeddown>(0.5f, 0, s => { s.CollisionDistanceWidth = 0.8f; s.CollisionDistanceHeight = 0.8f; });
			Place(Prefabs.Speed, 1.5f, 0.3f);
			Put<pickup_reducegravity>(2f);
			Put<pickup_hazardimmunity>(2.5f);
			Put<pickup_colour>(3f);
			Place(Prefabs.Air, 3.5f, 0.3f);
			Put<pickup_killer>(4.3f);
		});
		Engine.Run(1.2f);
		events.OnCollectingColourGem -= gem;
		Assert.Equal(new[] { "SPEED DOWN!", "SPEED UP!", "ANTI-GRAVITY BOOST", "+OXYGEN" }, notes.Where(n => !n.EndsWith("GOLD")));
		Assert.True(player_hazardimmunity.BadPickupImmunity > 0);
		Assert.Single(gems);
		Assert.True(player_controller.IsDead);
		Engine.Run(0.5f);
		Assert.Equal(GameStates.deathscreen, StateManager.CurrentGameState);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void The_magnet_pulls_coins_toward_the_ball_only_once_bought(bool bought)
	{
		pickup_points coin = null, walled = null;
		Play(() => { if (bought) Buy(Upgrades.so_08_magnet_I); coin = Put<pickup_points>(-3, 0.3f, c => c.Value = 1); walled = Put<pickup_points>(-5, 0.3f, c => c.Value = 1); });
		Tile(4, 0).SetState(TileStates.impassable_wall); // a wall at x -4 holds back the coin behind it once found
		Engine.Step();
		float held = walled.transform.position.x;
		Engine.Run(0.5f);
		Assert.Equal(bought, coin.transform.position.x > -2.5f);
		Assert.Equal(held, walled.transform.position.x);
	}

	[Fact]
	public void A_taken_coin_gives_its_look_back_to_the_pickups_keepers_pool_which_hands_it_out_again()
	{
		pickup_points_2 coin = null;
		pickup_speedup speed = null;
		Play(() => {
			coin = Place(Prefabs.Points, 1.5f, 0.3f).GetComponent<pickup_points_2>();
			Place(Prefabs.Points, 0.5f, 0.3f).GetComponent<pickup_points_2>().PointValue = PointValues.bigplatinum;
			speed = Place(Prefabs.Speed, -3, 0.3f).GetComponent<pickup_speedup>(); });
		var turbo = speed.PickupGraphics;
		speed.EnableGraphics(); // what the next playerappearing does: the held look goes back to the pool first
		Assert.Same(turbo, speed.PickupGraphics);
		var look = coin.PickupGraphics;
		Assert.True(look.activeSelf && look.transform.parent == coin.transform);
		Engine.Run(0.6f);
		Assert.Contains("+100 GOLD", notes); // big platinum, the table's last value
		Assert.Null(coin.PickupGraphics);
		Assert.False(look.activeSelf);
		Assert.Null(look.transform.parent);
		coin.SetItUp(); // what the next playerappearing does
		Assert.Same(look, coin.PickupGraphics);
		Assert.True(look.activeSelf);
	}

	[Fact]
	public void A_pickup_is_taken_only_if_the_ball_passes_inside_its_collision_box()
	{
		// The ball's centre passes at y 0.25: inside a 0.8 box centred 0.35 above it, outside one centred 0.45 above.
		pickup_points inside = null, outside = null;
		Play(() => { inside = Put<pickup_points>(1.5f, 0.6f, c => c.Value = 1); outside = Put<pickup_points>(2.5f, 0.7f, c => c.Value = 2); });
		Engine.Run(1f);
		Assert.True(X > 3);
		Assert.False(inside.PickupGraphics.activeSelf);
		Assert.True(outside.PickupGraphics.activeSelf);
	}

	[Fact]
	public void A_relic_that_is_not_the_final_one_adds_its_value_and_the_run_goes_on()
	{
		Play(() => Place(Prefabs.Relics[0], 1.5f, 0.3f));
		Engine.Run(0.6f);
		Assert.Contains("Relic acquired!", notes);
		Assert.Contains("+500 GOLD", notes);
		Assert.Equal(GameStates.play_game, StateManager.CurrentGameState);
	}

	// Hazards
	[Fact]
	public void Hazards_on_the_balls_floor_are_marked_a_cloud_warns_and_a_toxic_turret_charges_and_fires()
	{
		Play(() => {
			Place(Prefabs.TurretToxic, -2, 0).GetComponentInChildren<item_turretlaser>().ChargeTime = 0.5f;
			Place(Prefabs.Cloud, 1, 0);
			Find<hint_toxic_cloud_warning>().WarningTime = 0.3f;
		});
		Engine.Step();
		Assert.Equal(2, Object.FindObjectsOfType<Renderer>().Count(r => r.gameObject.name == "danger_icon(Clone)"));
		Engine.Run(1f);
		Assert.Contains("Toxic clouds drain your air!", notes);
		Assert.InRange(Oxygen, 0.1f, 0.7f); // the toxic load takes 0.3 of the tank
		Assert.False(player_controller.IsDead);
	}

	[Fact]
	public void A_deadly_turret_kills_the_ball_in_its_line_once_charged()
	{
		Play(() => Place(Prefabs.TurretDeadly, -2, 0).GetComponentInChildren<item_turretlaser>().ChargeTime = 0.5f);
		Engine.Run(0.3f);
		Assert.False(player_controller.IsDead);
		Engine.Run(1.2f);
		Assert.True(player_controller.IsDead);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void A_mine_goes_off_after_its_delay_when_the_ball_comes_near_and_then_removes_its_tile_if_set_to(bool removes)
	{
		Play();
		var tile = Tile(10, 0);
		tile.MineExplosionDelay = 0.5f;
		tile.MineRemovesFloor = removes;
		tile.SetState(TileStates.mine_boom);
		Engine.Run(0.4f);
		Assert.DoesNotContain(OneShotParticles.SingleBoom, particles);
		Engine.Run(0.6f);
		Assert.Contains(OneShotParticles.SingleBoom, particles);
		Assert.Equal(!removes, tile._base.activeSelf);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void An_up_vent_lifts_the_ball_only_while_it_blows(bool blowing)
	{
		var heights = new List<float>();
		Action<float> lift = heights.Add;
		events.OnPlayerEnteringUpdraft += lift;
		Play();
		var tile = Tile(10, 0);
		tile._ventup.GetComponent<level_tile_ventup>().OnDuration = blowing ? 2 : 0;
		tile.SetState(TileStates.vent_up_1_nooff); // a plain vent after it rests and lifts as plain vents do
		tile.SetState(TileStates.vent_up);
		float top = 0f;
		for (int i = 0; i < 60; i++) { Engine.Step(); top = Math.Max(top, player_controller.PlayerPosition.y); }
		events.OnPlayerEnteringUpdraft -= lift;
		Assert.Equal(blowing, top > 0.5f);
		Assert.Equal(blowing ? new[] { 2f } : new float[0], heights.Distinct());
		var end = Place(Prefabs.EndMid, 0, -30).GetComponent<platform_configuration_endless>(); // so does an endless one
		end.SetState(TileStates.vent_up_1);
		end.SetState(TileStates.vent_up);
		Assert.Equal(2, end._ventup.GetComponent<level_tile_ventup>().JumpHeight);
	}

	[Fact]
	public void A_side_vent_gives_its_speed_change_while_the_ball_is_inside_and_0_when_it_leaves()
	{
		var changes = new List<float>();
		Action<float> vent = changes.Add;
		events.OnEnteringHorizontalVent += vent;
		Play();
		Tile(10, 0).SetState(TileStates.vent_right);
		Engine.Run(1f);
		events.OnEnteringHorizontalVent -= vent;
		Assert.Equal(new[] { 1f, 0f }, changes);
	}

	// Oxygen
	[Fact]
	public void Oxygen_drains_faster_in_a_cloud_a_bubble_adds_five_and_running_out_kills()
	{
		Play(() => Prefabs.Player.GetComponent<player_oxygen>().StartingOxygen = 12);
		Tile(9, 0).SetState(TileStates.impassable_wall); // parks the ball at x 0.45
		Engine.Run(0.5f);
		float start = Oxygen;
		var cloud = Place(Prefabs.Cloud, X - 1, 0);
		cloud.GetComponent<hazard_v2>().OxygenDrain = 3;
		Engine.Run(1.5f);
		Object.Destroy(cloud);
		Engine.Run(0.5f);
		float clouded = Oxygen;
		Assert.InRange(clouded, start - 6.5f / 12 - 0.02f, start - 6.5f / 12 + 0.02f); // 1.5 s at 1 + 3 a second, 0.5 s at 1
		var air = Place(Prefabs.Air, X, 0.3f).GetComponent<pickup_airbubble>();
		air.EnableGraphics(); // as the level's bubbles get their look on playerappearing, and are updated with the level's pickups
		level_generator.CurrentLevelPickups.AddRange(new pickup_base[] { null, air }); // an emptied entry before it is passed over
		Engine.Run(1f);
		Assert.InRange(Oxygen, clouded + 4f / 12 - 0.02f, clouded + 4f / 12 + 0.02f); // +5, then 1 s at 1
		int hits = GoogleAnalytics.Client.SentHits.Count;
		Place(Prefabs.Cloud, X - 1, 0).GetComponent<hazard_v2>().OxygenDrain = 30;
		Engine.Run(1f);
		Assert.Equal(GameStates.deathscreen, StateManager.CurrentGameState);
		Assert.Equal(1, profile_manager.PlayerProfile.Metrics.LifetimeSuffocations);
		Assert.Equal(3, GoogleAnalytics.Client.SentHits.Skip(hits).Count(h => h.EventAction == "died"));
	}

	[Fact]
	public void An_air_drop_rescues_once_and_the_next_suffocation_kills()
	{
		Play(() => {
			Buy(Upgrades.so_15_supply_I);
			Prefabs.Player.GetComponent<player_oxygen>().StartingOxygen = 1;
			Prefabs.Cloud.GetComponent<hazard_v2>().HazardWidth = 6;
			Place(Prefabs.Cloud, -1, 0); // the ball dies in it
		});
		Engine.Run(2.5f);
		Assert.Single(notes, "Air Drop Resupply!");
		Assert.Equal(GameStates.deathscreen, StateManager.CurrentGameState);
	}

	// Death
	[Theory]
	[InlineData(0, false)]
	[InlineData(100, true)]
	public void Dying_on_a_killer_wall_shows_the_rounds_stats_submits_the_score_and_offers_the_shop_if_an_upgrade_is_affordable(int gold, bool shop)
	{
		var services = UM_GameServiceManager.Instance;
		try
		{
			Play(() => { services.Connect(); profile_manager.PlayerProfile.Metrics.AddCurrentGold(gold); });
			Tile(10, 0).SetState(TileStates.deadly_wall);
			Engine.Run(1.2f);
			Assert.Equal(GameStates.deathscreen, StateManager.CurrentGameState);
			Assert.Equal("10", Text("deathscreen_RoundGold"));
			Assert.Equal("0", Text("deathscreen_TimesDashed"));
			Assert.EndsWith("s", Text("deathscreen_RescueTime"));
			Assert.InRange(float.Parse(Text("deathscreen_MetresRolled"), System.Globalization.CultureInfo.InvariantCulture), 1.3f, 1.6f);
			Assert.Contains("score submitted: best_easy = 10", Output);
			Assert.Equal(shop, Find<UIAnim_OnState_CheckMoney>("deathscreen_toshop")._inPlace);
		}
		finally { services.ConnectionSate = UM_ConnectionState.DISCONNECTED; services.Player = null; }
	}

	// Win
	[Fact]
	public void Picking_up_the_final_relic_ends_the_run_in_the_win_screen_with_its_value_banked()
	{
		Play();
		var relic = level_generator.RelicsInLevel.Single(r => r.isFinalRelic);
		relic.transform.position = new Vector3(1.5f, 0.3f, 0);
		relic.UpdateBoxColliderPosition();
		Engine.Run(0.5f);
		Assert.Equal(GameStates.winScreen, StateManager.CurrentGameState);
		Assert.Equal(new[] { "+10 GOLD", "+500 GOLD", "Relic acquired!" }, notes);
		Assert.Equal(510, profile_manager.PlayerProfile.Metrics.CurrentGold);
		Assert.Empty(Object.FindObjectsOfType<player_controller>());
		Assert.Empty(Object.FindObjectsOfType<platform_configuration>());
	}

	// Gold
	[Fact]
	public void Each_coin_shows_its_gold_and_the_rounds_gold_is_banked_at_death()
	{
		Play(() => Put<pickup_killer>(4.4f));
		Engine.Run(1.3f);
		Assert.Equal(Enumerable.Repeat("+10 GOLD", 4), notes);
		Assert.Equal("40", Text("score"));
		Engine.Run(0.6f);
		Assert.Equal(GameStates.deathscreen, StateManager.CurrentGameState);
		Assert.Equal(40, profile_manager.PlayerProfile.Metrics.CurrentGold);
	}

	// Endless
	[Fact]
	public void An_endless_run_makes_floors_below_the_falling_ball_recycles_those_above_pays_floor_bonuses_and_cleans_up_at_death()
	{
		StartGame();
		// Every deadly roll a turret, and deadly rolls likelier: some turrets and many coins are all but certain.
		Find<level_endless_generator>().DeadlyTurretChance = 1;
		Find<level_endless_generator>().DeadlyTileChance = 1;
		Request(GameStates.prepare_randomgame);
		Assert.Equal(GameStates.randomgame_ready, StateManager.CurrentGameState);
		Assert.NotNull(Find<tk2dTextMesh>("endless_play"));
		Assert.Equal(16 * 20, Endless.Length);
		Assert.NotEmpty(Object.FindObjectsOfType<pickup_points_3>());
		Request(GameStates.play_randomgame);
		Assert.Single(Object.FindObjectsOfType<player_controller>());
		// Open every floor but the edge tiles: the ball falls until the floors made below it stop it. Then it rolls right off the side.
		foreach (var t in Endless) if (t.transform.position.x > -8 && t.transform.position.x < 7) t.SetState(TileStates.missing);
		for (int i = 0; i < 300 && Endless.Min(t => t.transform.position.y) > -31; i++) Engine.Step();
		Assert.True(Endless.Min(t => t.transform.position.y) < -31);
		Assert.True(Endless.Max(t => t.transform.position.y) <= player_controller.PlayerPosition.y + 10);
		Assert.NotEmpty(Object.FindObjectsOfType<item_turretlaser>());
		Tap(false);
		for (int i = 0; i < 900 && StateManager.CurrentGameState == GameStates.play_randomgame; i++) Engine.Step();
		Assert.Equal(GameStates.randomgame_deathscreen, StateManager.CurrentGameState);
		Engine.Run(0.2f);
		Assert.Contains("Floor bonus!", notes);
		Assert.Equal(profile_manager.PlayerProfile.Metrics.CurrentGold.ToString(), Text("deathscreen_endless_RoundGold"));
		Assert.Empty(Endless);
		Assert.Empty(Object.FindObjectsOfType<pickup_points_3>());
		Assert.Empty(Object.FindObjectsOfType<item_turretlaser>());
		Assert.Empty(Object.FindObjectsOfType<player_controller>());
	}

	static platform_configuration_endless[] Endless => Object.FindObjectsOfType<platform_configuration_endless>();
}
