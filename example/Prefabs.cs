// The game's prefabs and Resources assets, built in code as asset templates (Engine.AssetScope). Art is blank:
// empty objects and Renderers with a Material. Tiles stand 1 wide and 1.5 apart, their top at the tile's y.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// Holds the templates that Create builds once. Scenes.Setup calls Create before it registers any
/// scene, and the scene builders read these static fields, so they must be filled before a scene
/// loads.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// Each field stays null until Create runs, and Create assigns every one of them, both players
	/// included.
	/// </summary>
	public static GameObject Player, PlayerEndless, TileLeft, TileMid, TileRight, EndLeft, EndMid, EndRight, Training,
		Mine, Cloud, Gas, TurretToxic, TurretDeadly, Points, Air, Speed, Coin3, Icon, Notice, NoticeLarge, NoticeTutorial;
	public static GameObject[] Chunks, Relics, Props, Graphics;
	public static ParticleSystem[] Particles;
	/// <summary>
	/// Each name serves as the ship object's name, as its Resources key under PlayerModels/, and as
	/// the model list Scenes gives player_model_manager. The display name swaps each underscore for
	/// a space, so Salvage_Express_Scout shows as "Salvage Express Scout".
	/// </summary>
	public static readonly string[] Ships = { "Salvage_Express_Basic", "Salvage_Express_Scout", "Salvage_Express_Heavy" };

	/// <summary>
	/// Order inside the scope matters where one build reads another. Graphics comes first because
	/// Coin3 copies its first eight names, and Cloud must exist before its hazard_v2 parents the
	/// cloud look to it. The four Resources registrations come after the scope closes and reuse the
	/// same objects the fields hold.
	/// </summary>
	public static void Create()
	{
		using (Engine.AssetScope())
		{
			// The coin, bubble and turbo looks level_pickups_keeper pools (in its field order).
			Graphics = new[] { "coin", "bigcoin", "gold", "biggold", "diamond", "bigdiamond", "platinum", "bigplatinum", "airbubble", "turbo" }
				.Select(n => Rend(Obj(n))).ToArray();
			// The side value decides the outer wall: -1 puts an always-active wall at x -0.5, +1
			// puts one at +0.5, the tile's edge for a tile 1 wide, and 0 adds none.
			TileLeft = Tile("tile_left", -1); TileMid = Tile("tile_mid", 0); TileRight = Tile("tile_right", 1);
			EndLeft = EndTile("endless_tile_left"); EndMid = EndTile("endless_tile_mid"); EndRight = EndTile("endless_tile_right");
			Points = Pickup<pickup_points_2>("pickup_points", p => p.PointValue = PointValues.gold);
			Air = Pickup<pickup_airbubble>("pickup_airbubble");
			Speed = Pickup<pickup_speedup>("pickup_speedup");
			// The eight Values pair by index with the eight looks. Take(8) keeps coin through
			// bigplatinum and leaves out airbubble and turbo. Each look is a new child of the
			// pickup with the same name, not the Graphics object itself.
			Coin3 = Pickup<pickup_points_3>("pickup_score_V2", p => {
				p.Values = new[] { 1, 3, 5, 10, 15, 20, 35, 50 };
				p.thePrefabs = Graphics.Take(8).Select(g => Rend(Obj(g.name, p.gameObject))).ToArray(); });
			// Both relics get a bobbing look through Looks and a collision distance of 1.2, wider
			// than the 0.8 that Pickup sets first.
			Relics = new[] { Relic("relic_idol", "Sunken Idol", "A golden idol from the bottom of the well", 500),
				Relic("relic_map", "Star Map", "A map of stars no one has seen", 500) };
			Props = new[] { Prop("prop_crate", 0.5f), Prop("prop_pipe", 0.8f) };
			// Reach 1.5 equals the spacing between floors.
			Mine = Rend(Obj("mine")); Mine.Add<level_tile_proximityMine>(m => m.Reach = 1.5f); Mine.Add<ui_danger_icon_trigger>();
			Cloud = Obj("hazard_cloud"); Cloud.Add<ui_danger_icon_trigger>();
			// The cloud look sits at x 1.5, half of HazardWidth 3, and y 0.12. AdditionalClouds is
			// given an empty array rather than left null.
			Cloud.Add<hazard_v2>(h => { h.HazardWidth = 3; h.OxygenDrain = 1; h.HazardGraphics = Rend(Obj("cloud", Cloud, 1.5f, 0.12f)); h.AdditionalClouds = new GameObject[0]; });
			// The bounds height 1.5 matches one floor's spacing.
			Gas = Rend(Obj("hazard_gas")); Gas.Add<hazard_area>(h => { h.BoundsSize = new Vector3(2, 1.5f, 1); h.OxygenDrain = 2; });
			TurretToxic = Turret("turret_toxic", true); TurretDeadly = Turret("turret_deadly", false);
			// Scenes pairs Particles[i] with (OneShotParticles)i for i 0..3, so this order must
			// stay.
			Particles = new[] { "BubblesExplosion", "GroundLeafExplosion", "QuickAirLight", "SingleBoom" }.Select(n => Obj("particle_" + n).Add<ParticleSystem>()).ToArray();
			Icon = Rend(Obj("danger_icon"));
			Notice = Obj("notification"); Notice.Add<tk2dTextMesh>();
			Notice.Add<ui_notification>(n => { n.LerpVector = new Vector3(0, 150, 0); n.LerpTime = 1.5f; });
			NoticeLarge = BigNotice<Assets.Scripts.Game.ui_notification_large>("notification_large");
			NoticeTutorial = BigNotice<Assets.Scripts.Game.ui_notification_tutorial>("notification_tutorial");
			Player = MakePlayer("player", false); PlayerEndless = MakePlayer("player_endless", true);
			// Each ship model is built and registered inside the scope. The lambda captures the
			// foreach variable, which is safe here because Add runs the setter before the next
			// iteration.
			foreach (string s in Ships) { var m = Rend(Obj(s)); m.Add<player_shipinformation>(i => { i.ShipName = s.Replace('_', ' '); i.ShipDescription = "A salvage ship"; }); Engine.RegisterResource("PlayerModels/" + s, m); }
			// The chunks: a row of tile codes per floor (. normal, _ hole, x deadly, W breakable wall, K killer wall,
			// ^ up-vent, < > side vents, m mine) and a row of items (c coin, a air, r relic, g anti-gravity, i immunity,
			// k killer, s speed down, u speed up, o colour gem). The training chunk teaches turning and dashing.
			Training = Chunk("chunk_training", 1,
				new[] { "............._..", "...._...........", "__W.............", "......._........" },
				new[] { "         cccc   ", "     acccccccccc", " c c            ", "  ccccc         " });
			// Chunk, Item and Codes hold the code letters, so any new letter needs an entry in
			// both strings and in the Codes array.
			Chunks = new[] {
				Chunk("chunk_vents", 1, new[] { "...._.....^.....", "..........._...." }, new[] { "  g      o      ", "  c c  r     a  " }),
				Chunk("chunk_mines", 1, new[] { "..m.....___.....", "..._.....K......", "......<<.>>..._." }, new[] { " u   s      i   ", "      c c       ", "  k  c     c    " }),
				Chunk("chunk_deadly", 2, new[] { "..xx.._....xx...", ".W.........._.W." }, new[] { "    cc   c      ", "   a   r    c   " }) };
		}
		// These paths expose the same objects the fields hold to lookups by Resources path.
		Engine.RegisterResource("Tiles/LeftMost", TileLeft);
		Engine.RegisterResource("Tiles/Middle", TileMid);
		Engine.RegisterResource("Tiles/RightMost", TileRight);
		Engine.RegisterResource("LevelPickups/pickup_score_V2", Coin3);
	}

	// A campaign tile: background, a floor (three looks) with its collider on layer 8, the state pieces, and on the
	// edge tiles a wall that always stands.
	static GameObject Tile(string name, int side)
	{
		var t = Obj(name);
		// The background centre sits at y 0.75, half the 1.5 floor spacing, and z 1 puts it behind
		// the floor. The selector's lambda captures back so it can read back's own Renderer.
		var back = Rend(Obj("_back", t, 0, 0.75f, 1));
		back.Add<platform_back_selector>(s => s.rendy = back.GetComponent<Renderer>());
		// Wall leaves every wall inactive, so the edge wall is switched on here, while the mid and
		// death walls stay off.
		if (side != 0) Wall("side_wall", t, WallTypes.unbreakable, side * 0.5f).SetActive(true);
		t.Add<platform_configuration>(c => {
			c._back = back; c._base = Floor(t);
			c._midwall = Wall("_midwall", t, WallTypes.break0, 0); c._deathwall = Wall("_deathwall", t, WallTypes.killer, 0);
			c._deathhazard = Deadly(t); c._ventup = VentUp(t);
			// Both side vents use level_tile_ventleft and differ only in the sign of
			// PlayerSpeedChange.
			c._ventleft = Piece("_ventleft", t, 0.5f); c._ventleft.Add<level_tile_ventleft>(v => v.PlayerSpeedChange = -1);
			c._ventright = Piece("_ventright", t, 0.5f); c._ventright.Add<level_tile_ventleft>(v => v.PlayerSpeedChange = 1); });
		return t;
	}

	static GameObject EndTile(string name)
	{
		var t = Obj(name);
		// Endless tiles get only the floor, the deadly spikes and the up vent: no back, walls or
		// side vents.
		t.Add<platform_configuration_endless>(c => { c._base = Floor(t); c._deathhazard = Deadly(t); c._ventup = VentUp(t); });
		return t;
	}

	static GameObject Floor(GameObject t)
	{
		// A collider centred at -0.1 with height 0.2 spans y -0.2 to 0, so the floor's top is the
		// tile's y. It is 1 wide, on layer 8.
		var b = Box(Obj("_base", t), -0.1f, 1, 0.2f, 8);
		b.Add<plarform_base>();
		b.Add<platform_floor>(f => { f.Type1 = Rend(Obj("floor_1", b)); f.Type2 = Rend(Obj("floor_2", b)); f.Type3 = Rend(Obj("floor_3", b)); });
		return b;
	}

	/// <summary>
	/// State pieces sit 0.1 above the floor top by default and start inactive until a tile state
	/// turns them on.
	/// </summary>
	static GameObject Piece(string name, GameObject t, float y = 0.1f) { var p = Rend(Obj(name, t, 0, y)); p.SetActive(false); return p; }

	static GameObject Wall(string name, GameObject t, WallTypes type, float x)
	{
		// The wall object sits at y 0.75 with a collider of height 1.5 centred on it, so it covers
		// y 0 to 1.5 of the tile at 0.3 wide.
		var w = Box(Rend(Obj(name, t, x, 0.75f)), 0, 0.3f, 1.5f);
		w.Add<wall_base>(b => b.WallType = type);
		w.SetActive(false);
		return w;
	}

	// The deadly tile's spikes: a harmful pickup that kills on touch, marked for the danger icons.
	static GameObject Deadly(GameObject t)
	{
		var d = Piece("_deathhazard", t);
		// Magnet pull is off for the spikes.
		d.Add<pickup_killer>(k => { k.CollisionDistance = 0.8f; k.isHarmful = true; k.RespondsToMagnet = false; k.PickupGraphics = Rend(Obj("spikes", d)); });
		d.Add<ui_danger_icon_trigger>();
		return d;
	}

	static GameObject VentUp(GameObject t) { var v = Piece("_ventup", t); v.Add<level_tile_ventup>(u => u.JumpHeight = 1); return v; }

	/// <summary>
	/// CollisionDistance 0.8 is set before the caller's setter runs, so a setter can override it,
	/// as Relic does with 1.2.
	/// </summary>
	static GameObject Pickup<T>(string name, System.Action<T> set = null) where T : pickup_base
	{
		var g = Obj(name);
		g.Add<T>(p => { p.CollisionDistance = 0.8f; if (set != null) set(p); });
		return g;
	}

	/// <summary>
	/// g must already carry a pickup_base, since the look is stored on it. It returns the pickup,
	/// not the look, so calls can chain.
	/// </summary>
	static GameObject Looks(GameObject g)
	{
		var look = Rend(Obj("graphics", g));
		look.Add<pickup_bob>();
		g.GetComponent<pickup_base>().PickupGraphics = look;
		return g;
	}

	static GameObject Relic(string name, string relic, string desc, int value)
	{
		return Looks(Pickup<pickup_relic>(name, r => { r.RelicName = relic; r.RelicDescription = desc; r.RelicValue = value; r.CollisionDistance = 1.2f; }));
	}

	/// <summary>
	/// The prop's z offset (0.5 or 0.8) goes into PropOffset, and world is set to 1.
	/// </summary>
	static GameObject Prop(string name, float z) { var p = Rend(Obj(name)); p.Add<level_prop>(l => { l.PropOffset = new Vector3(0, 0, z); l.world = 1; }); return p; }

	static GameObject Turret(string name, bool toxic)
	{
		var t = Rend(Obj(name));
		t.Add<ui_danger_icon_trigger>();
		var head = Obj("head", t, 0, 0.25f);
		// This awareness box is shared by the rotating head and the laser, so both react to the
		// same region.
		var aware = head.Add<item_playerawareness>(a => { a.RightWidth = 6; a.LeftWifth = toxic ? 0 : 6; a.UpHeight = 0.5f; a.Downheight = 0.5f; });
		// The rotating head turns its down side to the ball, so its barrel fires along the head's down.
		if (!toxic) head.Add<item_rotatingturret>(r => r._aware = aware);
		var barrel = Obj("barrel", head);
		// A -90° turn about z points the barrel's local axes along the head's down, matching the
		// note above.
		if (!toxic) barrel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
		var line = barrel.Add<LineRenderer>();
		line.material = new Material((Shader)null);
		barrel.Add<item_turretlaser>(l => { l._aware = aware; l.IsTurretToxic = toxic; l.ToxicLoad = 0.3f; l.TheLine = line; });
		return t;
	}

	static GameObject BigNotice<T>(string name) where T : ui_notification
	{
		// Fill sets the fields by name on T's runtime type, so both notification classes must have
		// public fields with these names and matching types. A missing name fails at GetField.
		var n = Obj(name);
		Fill(n.Add<T>(), "NotificationMessage", Obj("text", n).Add<tk2dTextMesh>(), "background", n.Add<tk2dSlicedSprite>(),
			"flashhighlight", Obj("flash", n).Add<tk2dSprite>(), "FadeInTime", 0.5f, "PersistTime", 2f, "LerpVector", new Vector3(0, 60, 0), "LerpTime", 1f);
		return n;
	}

	// The ball: controller, death (campaign or endless), oxygen, magnet, radar, fader, the looks that follow it, the
	// ship model loaded from Resources, and the collider the turrets aim at.
	static GameObject MakePlayer(string name, bool endless)
	{
		var p = Rend(Obj(name));
		p.Add<player_controller>(c => {
			// Speeds go up from 1.5–4 at the start. The raycasts start 0.2 up, at x -0.2, 0 and
			// 0.2.
			c.StartMinSpeed = 1.5f; c.StartMaxSpeed = 4; c.AccelerationFloat = 3; c.MinFallSpeed = 2; c.MaxFallSpeed = 9;
			c.WallBounceDistance = 0.3f; c.GroundedDistance = 0.25f; c.DashSpeed = 8; c.DashDuration = 0.4f; c.DashCooldown = 1;
			c.RaycastPlacements = new[] { new Vector3(-0.2f, 0.2f, 0), new Vector3(0, 0.2f, 0), new Vector3(0.2f, 0.2f, 0) }; });
		// The endless ball has its own death states and no radar; only the campaign ball gets
		// blips and a MaximumDepth of 20.
		if (endless) p.Add<player_death_endless>(d => { d.ActiveState = GameStates.play_randomgame; d.CallOnDeath = GameStates.randomgame_deathscreen; });
		else
		{
			p.Add<player_death>();
			p.Add<player_radar>(r => { r.FinalRelicBlipPrefab = Blip("blip_final"); r.RelicBlipPrefab = Blip("blip_relic"); r.PointBlipPrefab = Blip("blip_point"); r.MaximumDepth = 20; });
		}
		p.Add<player_oxygen>(o => o.StartingOxygen = 40);
		p.Add<player_magnet>(m => { m.MagnetRadius = 3; m.PullSpeed = 4; });
		p.Add<player_fader>(f => f.fadeTime = 0.5f);
		p.Add<player_hazardimmunity>();
		p.Add<player_airdrop>(a => a.TheParticle = Obj("airdrop", p).Add<ParticleSystem>());
		// The collider is centred at 0.25 with height 0.5, so it spans y 0 to 0.5 on the ball.
		Box(Obj("player_collider", p), 0.25f, 0.5f, 0.5f);
		var model = Obj("model", p);
		model.Add<player_model_loader>(); model.Add<player_modeldirection>(); model.Add<player_modelbob>();
		Obj("spin", model).Add<player_modelrotation>();
		var th = Obj("thrusters", p);
		th.Add<player_thrusters>(t => {
			// The names are built in the same order as the assignments below, so index 6 is the
			// jump thrust and 7 is low gravity.
			var ps = new[] { "normal1", "normal2", "fast1", "fast2", "slow1", "slow2", "jump", "lowgravity" }.Select(n => Obj(n, th).Add<ParticleSystem>()).ToArray();
			t.Normal1 = ps[0]; t.Normal2 = ps[1]; t.Fast1 = ps[2]; t.Fast2 = ps[3]; t.Slow1 = ps[4]; t.Slow2 = ps[5]; t.JumpThurst = ps[6]; t.LowGravityThrust = ps[7];
			t.Source = th.Add<AudioSource>(); });
		var light = Rend(Obj("light", p, 0, 0.25f));
		light.Add<player_light_green>(l => { l.PulseDuration = 0.5f; l.ActivateLightOnFloor = 10; l.ColourA = Color.green; l.ColourB = Color.black; l.gasalarm = light.Add<AudioSource>(); });
		return p;
	}

	static GameObject Blip(string name) => Rend(Obj(name));

	/// <summary>
	/// The index lines up with the code string "._xWK^&lt;&gt;m" in Chunk: '.'→normal, '_'→missing,
	/// 'x'→deadly_tile, up to 'm'→mine_boom. A letter outside the string gives IndexOf -1 and an
	/// out-of-range index.
	/// </summary>
	static readonly TileStates[] Codes = { TileStates.normal, TileStates.missing, TileStates.deadly_tile, TileStates.impassable_wall,
		TileStates.deadly_wall, TileStates.vent_up, TileStates.vent_left, TileStates.vent_right, TileStates.mine_boom };

	/// <summary>
	/// Every call builds a new object. Any letter not listed, 's' included, falls to the default,
	/// which sets its collision width and height instead of going through Pickup.
	/// </summary>
	static GameObject Item(char k) => k switch {
		'c' => Looks(Pickup<pickup_points>("pickup_coin", p => p.Value = 10)),
		'a' => Pickup<pickup_airbubble>("pickup_airbubble"),
		'r' => Relic("relic_chunk", "Old Coin", "Worth a little", 100),
		'g' => Looks(Pickup<pickup_reducegravity>("pickup_gravity")),
		'i' => Looks(Pickup<pickup_hazardimmunity>("pickup_immunity")),
		'k' => Looks(Pickup<pickup_killer>("pickup_killer", p => { p.isHarmful = true; p.RespondsToMagnet = false; })),
		'u' => Pickup<pickup_speedup>("pickup_speedup"),
		'o' => Looks(Pickup<pickup_colour>("pickup_colour")),
		_ => Obj("pickup_speeddown").Add<pickup_speeddown>(s => { s.CollisionDistanceWidth = 0.8f; s.CollisionDistanceHeight = 0.8f; s.PickupGraphics = Rend(Obj("graphics", s.gameObject)); }).gameObject };

	// A designed chunk as its level_chunk stores it: the tile states per floor, and its pickups and relics as children.
	static GameObject Chunk(string name, int difficulty, string[] tiles, string[] items)
	{
		var g = Obj(name);
		var pickups = new List<pickup_base>(); var relics = new List<pickup_relic>();
		// Every item row must have at least 16 characters. Rows may be fewer than tile rows,
		// because Floors counts tiles.
		for (int f = 0; f < items.Length; f++)
			for (int x = 0; x < 16; x++)
				if (items[f][x] != ' ')
				{
					var i = Item(items[f][x]);
					i.transform.parent = g.transform;
					// Columns 0..15 map to x -8..7, and floor f's items sit 0.3 above its top at
					// -1.5·f. For example, column 3 on floor 2 gives (-5, -2.7, 0).
					i.transform.localPosition = new Vector3(x - 8, -1.5f * f + 0.3f, 0);
					var r = i.GetComponent<pickup_relic>(); var p = i.GetComponent<pickup_base>();
					// Relics go to their own list, and harmful pickups such as killers stay
					// children but join neither list.
					if (r != null) relics.Add(r); else if (p != null && !p.isHarmful) pickups.Add(p);
				}
		g.Add<level_chunk>(c => {
			c.Difficulty = difficulty; c.Floors = tiles.Length; c.PickupsList = pickups.ToArray(); c.Relics = relics.ToArray();
			// Each tile row becomes one ColumnsArray of 16 state numbers. For example, "..W"
			// starts 0, 0, then the int of impassable_wall.
			c.PlatformStatesA = tiles.Select(r => new ColumnsArray(16) { Columns = r.Select(k => (int)Codes["._xWK^<>m".IndexOf(k)]).ToArray() }).ToArray(); });
		return g;
	}
}
