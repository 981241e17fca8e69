using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game scene ("iPad_Game", "iPhone_Game") and the game's resources. A small airport seen from above
/// (x right, z up the screen): runway A along z = -8 (landing west to east, "0" to "71"; take-off "30" to
/// "50"), runway B along z = 8 (landing east to west, "621" to "381"; take-off "390" to "371"),
/// taxiways at z = -4 and z = 4 joined at x = -8 and x = 8, stands S1 (ramp) to S8 between them (eight, so
/// that ten planes can be pending for the lap bonus), the service node SV1, the helicopter pad "330", and a
/// two-lane vehicle road along z = 0 from the west depot to the east depot.
/// </summary>
public static partial class Scenes
{
	static readonly string[] PLANES = { "A", "B", "C", "D", "E", "H", "A380" };
	static readonly int[] PLANE_SIZES = { 1, 1, 2, 2, 3, 1, 3 };
	static readonly string[] VEHICLES = { "Bus", "CargoA", "CargoD", "FoodTruck", "GasTruck", "DeIcer" };

	static partial void RegisterGame()
	{
		Host.RegisterScene("iPad_Game", GameScene);
		Host.RegisterScene("iPhone_Game", GameScene);
		// Game takes Mobile/ on the iPhone and Android players, Desktop/ elsewhere.
		foreach (string folder in new[] { "Desktop/iPad_", "Desktop/iPhone_", "Mobile/iPad_", "Mobile/iPhone_" }) {
			for (int i = 0; i < PLANES.Length; i++) {
				int k = i;
				Host.RegisterResource(folder + "Plane" + PLANES[k], () => Plane("Plane" + PLANES[k], PLANE_SIZES[k], PLANES[k] == "H"));
			}
			foreach (string name in VEHICLES) {
				Host.RegisterResource(folder + name, () => name.StartsWith("Cargo") ? Train(name) : name == "DeIcer" ? DeIcer() : Car(name, null).gameObject);
			}
		}
	}

	static void GameScene()
	{
		var go = Make.Obj("Game", null);
		go.AddComponent<GameInit>();
		var game = go.AddComponent<Game>();
		go.AddComponent<AudioSource>();
		go.AddComponent<Tools>();
		game.cronometer = go.AddComponent<Cron>();
		var counter = go.AddComponent<NodeStateCounter>();
		game.landingSound = Make.Clip("Landing");
		game.clickSound = Make.Clip("Click");
		game.objectiveSound = Make.Clip("Objective");
		game.gameOverSound = Make.Clip("GameOver");
		game.errorSound = Make.Clip("Error");

		var camera = Make.Obj("GameCamera", null, new Vector3(0, 20, 0));
		camera.tag = "MainCamera";
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		var cam = camera.AddComponent<Camera>();
		cam.orthographicSize = 10;
		cam.depth = -1;
		cam.cullingMask = ~(1 << UI_LAYER);
		camera.AddComponent<FingerGod>().precision = 0.3f;
		camera.AddComponent<AudioListener>();

		// The plane graph: runways, taxiways TS0-TS6 (z = -4) and TN0-TN6 (z = 4), the stands, the service node
		// and the helicopter pad.
		var nodes = Make.Obj("Nodes", null).transform;
		game.pGraph = nodes;
		var p = new Dictionary<string, Node>();
		float[] taxiX = { -8, -6, -2, 0, 2, 6, 8 }, standX = { -6, -2, 2, 6 };
		for (int i = 0; i < taxiX.Length; i++) {
			p["TS" + i] = Make.Obj("TS" + i, nodes, new Vector3(taxiX[i], 0, -4)).AddComponent<PNode>();
			p["TN" + i] = Make.Obj("TN" + i, nodes, new Vector3(taxiX[i], 0, 4)).AddComponent<PNode>();
			if (i > 0) { Link(p, "TS" + (i - 1), "TS" + i); Link(p, "TN" + (i - 1), "TN" + i); }
		}
		foreach (var n in new (string, float, float)[] { ("0", -12, -8), ("10", -5, -8), ("71", 2, -8), ("30", 8, -8), ("50", 12, -8),
				("621", 12, 8), ("600", 5, 8), ("381", -2, 8), ("390", -8, 8), ("371", -12, 8),
				("SV1", 0, -6), ("heli_spawn", 2, 11), ("330", 0, 6), ("heli_departure", -2, 11) })
			p[n.Item1] = Make.Obj(n.Item1, nodes, new Vector3(n.Item2, 0, n.Item3)).AddComponent<PNode>();
		p["71"].transform.rotation = Quaternion.Euler(0, 90, 0);
		p["381"].transform.rotation = Quaternion.Euler(0, -90, 0);
		// Stands S1-S4 south of the road (S1 the ramp stand), S5-S8 north of it, each off its taxiway node.
		for (int i = 0; i < 8; i++) {
			string name = "S" + (i + 1);
			var stand = Make.Obj(name, nodes, new Vector3(standX[i % 4], 0, i < 4 ? -1.5f : 1.5f));
			stand.layer = FINGER_LAYER;
			Make.Box(stand, new Vector3(1.5f, 0.2f, 1.5f));
			Make.Quad(i == 0 ? "TapMark" : "TapMark2", stand.transform, Vector3.zero).SetActive(false);
			p[name] = stand.AddComponent<Node>();
			Link(p, (i < 4 ? "TS" : "TN") + new[] { 1, 2, 4, 5 }[i % 4], name);
		}
		p["S3"].avalibleAirplaneTypes = new[] { "A", "B", "C", "D", "E", "A380" };
		Link(p, "0", "10", "71", "TS4"); Link(p, "TS6", "30", "50"); Link(p, "621", "600", "381", "TN2"); Link(p, "TN0", "390", "371");
		Link(p, "TS0", "TN0"); Link(p, "TS6", "TN6"); Link(p, "TS3", "SV1"); Link(p, "heli_spawn", "330", "heli_departure");
		game.serviceNodes = new[] { p["SV1"] };
		counter.nodes = new[] { "S1", "S2", "S3", "S4", "S5", "S6", "S7", "S8", "SV1" }.Select(n => p[n]).ToArray();
		game.spawm = Make.Obj("Spawn", null, new Vector3(0, 0, -14)).transform;

		// The vehicle graph: two one-way lanes along z = 0 (eastbound LS0-LS9 at z = -0.6, westbound LN0-LN9 at
		// z = 0.6), "V" + stand between them beside its stand and joined to both (a vehicle turns in from one lane
		// and out onto the other), spurs to the service node and the pad, and the depots: the west spawns feed the
		// eastbound lane and the west ends take the westbound one, the east depot the other way round.
		var roads = Make.Obj("VNodes", null).transform;
		game.vGraph = roads;
		var v = new Dictionary<string, Node>();
		float[] laneX = { -10, -7, -5, -3, -1, 1, 3, 5, 7, 10 };
		string[] stops = { null, "VS1", "VS5", "VS2", "VS6", "VS3", "VS7", "VS4", "VS8", null };
		foreach (var n in new (string, float, float)[] { ("VSV1", 1.2f, -5.5f), ("V330", 1.2f, 5.5f),
				("BusSpawn02", -12, -0.8f), ("ServiceSpawn", -11.5f, -2), ("FoodSpawn", -12.5f, -3),
				("BusEnd02", -12, 0.8f), ("ServiceEnd", -11.5f, 2), ("FoodEnd", -12.5f, 3),
				("BusSpawn01", 12, 0.8f), ("LuggageSpawn", 11.5f, 2), ("CargoSpawn", 12.5f, 3),
				("BusEnd01", 12, -0.8f), ("LuggageEnd", 11.5f, -2), ("CargoEnd", 12.5f, -3) })
			v[n.Item1] = Make.Obj(n.Item1, roads, new Vector3(n.Item2, 0, n.Item3)).AddComponent<VNode>();
		for (int i = 0; i < laneX.Length; i++) {
			v["LS" + i] = Make.Obj("LS" + i, roads, new Vector3(laneX[i], 0, -0.6f)).AddComponent<VNode>();
			v["LN" + i] = Make.Obj("LN" + i, roads, new Vector3(laneX[i], 0, 0.6f)).AddComponent<VNode>();
			if (i > 0) { Link(v, "LS" + (i - 1), "LS" + i); Link(v, "LN" + (i - 1), "LN" + i); }
			if (stops[i] == null) continue;
			v[stops[i]] = Make.Obj(stops[i], roads, new Vector3(laneX[i], 0, 0)).AddComponent<VNode>();
			Link(v, "LS" + i, stops[i], "LN" + i);
		}
		Link(v, "LS5", "VSV1", "LN5"); Link(v, "LS4", "V330", "LN4");
		foreach (string end in new[] { "BusSpawn02", "ServiceSpawn", "FoodSpawn" }) Link(v, end, "LS0");
		foreach (string end in new[] { "BusEnd02", "ServiceEnd", "FoodEnd" }) Link(v, end, "LN0");
		foreach (string end in new[] { "BusSpawn01", "LuggageSpawn", "CargoSpawn" }) Link(v, end, "LN9");
		foreach (string end in new[] { "BusEnd01", "LuggageEnd", "CargoEnd" }) Link(v, end, "LS9");

		// Weather: the field's blend material, the snow storm and a snow truck on each runway.
		var field = Make.Quad("Field", null, new Vector3(0, -0.5f, 0));
		game.weather = field.AddComponent<Weather>();
		var fieldMaterial = field.GetComponent<Renderer>().sharedMaterial;
		var storm = Make.Obj("SnowStorm", null, new Vector3(0, 5, 0));
		storm.AddComponent<ParticleEmitter>();
		storm.AddComponent<AudioSource>();
		game.storm = storm.AddComponent<SnowStorm>();
		game.storm.stormAudio = Make.Clip("Storm");
		game.snowTucks = new[] { SnowTruck("RunwayA", -8, 90, fieldMaterial), SnowTruck("RunwayB", 8, -90, fieldMaterial) };

		game.landingAlertA = Alert("AlertA", new Vector3(-10, 1, -6.5f), true);
		game.landingAlertB = Alert("AlertB", new Vector3(10, 1, 6.5f), false);
		var audio = Make.Obj("Audio", null);
		var manager = audio.AddComponent<AudioManager>();
		manager.bgMusic = Make.Obj("Music", audio.transform).AddComponent<AudioSource>();
		manager.ambientNoise = Make.Obj("Ambient", audio.transform).AddComponent<AudioSource>();
		manager.gameFX = Make.Obj("GameFX", audio.transform).AddComponent<AudioSource>();
		manager.storm = storm.GetComponent<AudioSource>();
		manager.alertLanding = new[] { game.landingAlertA.GetComponent<AudioSource>(), game.landingAlertB.GetComponent<AudioSource>() };

		// The HUD: timer, score, A380 countdown and the menu button, over the field on the HUD layer.
		var hudObject = Make.Obj("HUD", null, new Vector3(0, 5, 0));
		hudObject.layer = HUD_LAYER;
		var hud = game.hud = hudObject.AddComponent<HUD>();
		hud.timerText = Make.Text("Timer", hudObject.transform, new Vector3(-11, 0, 9.3f), "00:00:00");
		hud.totalText = Make.Text("Score", hudObject.transform, new Vector3(-7, 0, 9.3f), "0000");
		hud.a380Text = Make.Text("A380Text", hudObject.transform, new Vector3(4, 0, 9.3f), "");
		hud.a380Text.gameObject.AddComponent<NewPosInDesctop>().DCposition = new Vector3(3, 0, 9.3f);
		hud.menuButton = ButtonAt("MenuButton", hudObject.transform, new Vector3(12, 0, 9.3f), hudObject);
		Banner(hudObject.transform, new Vector3(0, 0, 7));

		// The action bar: one action button at a time, the size menus beside it and their error marks.
		var barObject = Make.Obj("ActionBar", null, new Vector3(-2, 5, -9.3f));
		barObject.layer = HUD_LAYER;
		var bar = game.actionBar = barObject.AddComponent<ActionBar>();
		bar.serviceButton = ButtonAt("ServiceButton", barObject.transform, Vector3.zero, barObject);
		bar.busButton = ButtonAt("BusButton", barObject.transform, Vector3.zero, barObject);
		bar.bagsButton = ButtonAt("BagsButton", barObject.transform, Vector3.zero, barObject);
		bar.packageButton = ButtonAt("PackageButton", barObject.transform, Vector3.zero, barObject);
		bar.mealButton = ButtonAt("MealButton", barObject.transform, Vector3.zero, barObject);
		bar.gasButton = ButtonAt("GasButton", barObject.transform, Vector3.zero, barObject);
		bar.deIceButton = ButtonAt("DeIceButton", barObject.transform, Vector3.zero, barObject);
		bar.takeOffButton = ButtonAt("TakeOffButton", barObject.transform, Vector3.zero, barObject);
		bar.busMenu = SizeMenu("BusMenu", bar, out bar.busSizes, out bar.busErrorMark);
		bar.cargoMenu = SizeMenu("CargoMenu", bar, out bar.cargoSizes, out bar.cargoErrorMark);
		bar.mealMenu = SizeMenu("MealMenu", bar, out bar.mealSizes, out bar.mealErrorMark);
		bar.gasMenu = SizeMenu("GasMenu", bar, out bar.gasSizes, out bar.gasErrorMark);

		// Sun, night lights and scene dressing. The day's ambient is full: the night fades it to 0.2 and back.
		RenderSettings.ambientLight = Color.white;
		Make.Obj("Sun", null, new Vector3(-20, 30, 20)).AddComponent<Light>();
		var lights = Make.Obj("Lights", null);
		lights.AddComponent<LightEnvironmentObserver>();
		Make.Obj("Light1", lights.transform, new Vector3(-6, 2, 0)).AddComponent<Light>();
		Make.Obj("Light2", lights.transform, new Vector3(6, 2, 0)).AddComponent<Light>();
		var cone = Make.Quad("WindCone", null, new Vector3(10, 0, -6));
		var wind = cone.AddComponent<WindCone>();
		wind.leader = true;
		wind.textures = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		Make.Quad("Flag", cone.transform, Vector3.zero).AddComponent<ttPingPongRotate>().axis = ttPingPongRotate.Axis.axisY;
		var beacon = Make.Obj("Beacon", null, new Vector3(-10, 0, -2));
		var pulsing = beacon.AddComponent<Pulsing>();
		pulsing.model = Make.Quad("Model", beacon.transform, Vector3.zero).transform;
		pulsing.sprites = Make.Obj("Sprites", beacon.transform).transform;
		for (int i = 0; i < 3; i++) Make.Quad("Sprite" + i, pulsing.sprites, Vector3.zero);
		Make.Quad("Radar", null, new Vector3(-10, 0, 2)).AddComponent<LoadingIndicator>().angle = 2;
		Make.Text("TouchHint", null, new Vector3(0, 1, -6), "Tap a plane").gameObject.AddComponent<HideInDEsctop>();
		var marker = Make.Quad("Marker", beacon.transform, new Vector3(0, 0, 1));
		marker.AddComponent<Deactivator>();
		marker.AddComponent<EnableChecker>();
		// GOHelp rides on the start-up's kept achievements holder; the stats button is the game's own.
		Make.Obj("Debug", null).AddComponent<PlayerPrefsClear>();
	}

	/// <summary>Links the named nodes one after the other: each is the next of the one before it.</summary>
	static void Link(Dictionary<string, Node> graph, params string[] names)
	{
		for (int i = 1; i < names.Length; i++) {
			Node a = graph[names[i - 1]], b = graph[names[i]];
			a.next = Append(a.next, b);
			b.previous = Append(b.previous, a);
		}
	}

	static Node[] Append(Node[] list, Node node)
	{
		var longer = new Node[list.Length + 1];
		list.CopyTo(longer, 0);
		longer[list.Length] = node;
		return longer;
	}

	static Button ButtonAt(string name, Transform parent, Vector3 position, GameObject receiver)
	{
		var g = Make.Quad(name, parent, position);
		Make.Box(g, new Vector3(1, 0.2f, 0.8f));
		var button = g.AddComponent<Button>();
		button.receiver = receiver;
		return button;
	}

	static GameObject SizeMenu(string name, ActionBar bar, out Button[] sizes, out GameObject errorMark)
	{
		var menu = Make.Obj(name, bar.transform);
		sizes = new Button[3];
		for (int k = 0; k < 3; k++) sizes[k] = ButtonAt("Size" + (k + 1), menu.transform, new Vector3(1.5f + 1.5f * k, 0, 0), bar.gameObject);
		errorMark = Make.Quad(name + "Error", bar.transform, new Vector3(3, 0, 0.8f));
		return menu;
	}

	static SnowTruck SnowTruck(string runway, float z, float angle, Material fieldMaterial)
	{
		var lane = Make.Obj(runway, null, new Vector3(0, 0, z));
		lane.transform.rotation = Quaternion.Euler(0, angle, 0);
		var g = Make.Quad("SnowTruck", lane.transform, new Vector3(0, 0, -12));
		g.AddComponent<AudioSource>();
		var truck = g.AddComponent<SnowTruck>();
		truck.speed = 2;
		truck.positionEndZ = 12;
		truck.fieldMaterial = fieldMaterial;
		truck.movingSound = Make.Clip("SnowTruck");
		truck.streetLines = Make.Quad("StreetLines", lane.transform, Vector3.zero);
		truck.summerRunaway = Make.Quad("SummerRunway", lane.transform, Vector3.zero);
		return truck;
	}

	static AlertLanding Alert(string name, Vector3 position, bool a380)
	{
		var g = Make.Obj(name, null, position);
		g.AddComponent<AudioSource>();
		var alert = g.AddComponent<AlertLanding>();
		alert.time = 3;
		alert.alert = Make.Quad("Alert", g.transform, Vector3.zero);
		alert.alert.SetActive(false);
		if (a380) {
			alert.a380Effect = Make.Obj("A380Effect", g.transform);
			alert.a380Effect.SetActive(false);
			alert.a380Effect.AddComponent<AudioSource>();
			var effect = alert.a380Effect.AddComponent<A380Effect>();
			effect.frame1 = Make.Quad("Frame1", alert.a380Effect.transform, Vector3.zero).AddComponent<UIElement>();
			effect.frame2 = Make.Quad("Frame2", alert.a380Effect.transform, Vector3.zero).AddComponent<UIElement>();
			effect.length = 3;
			effect.lightingLength = 0.5f;
			effect.sound = Make.Clip("A380");
		}
		return alert;
	}

	/// <summary>A plane: collider on the Finger layer, model, shadow, the four icons and six progress icons.</summary>
	static GameObject Plane(string name, int size, bool helicopter)
	{
		var g = Make.Obj(name, null);
		g.layer = FINGER_LAYER;
		Make.Box(g, Vector3.one);
		g.AddComponent<AudioSource>();
		var plane = g.AddComponent<Airplane>();
		plane.size = size;
		plane.speed = 3;
		plane.serviceTime = 0.5f;
		plane.centralLength = 1.5f;
		plane.atentionSound = Make.Clip("Atention");
		plane.completedSound = Make.Clip("Completed");
		plane.landSound = Make.Clip("Land");
		plane.takeOffSound = Make.Clip("TakeOff");
		Make.Quad("Model", g.transform, Vector3.zero);
		Make.Quad("Shadow", g.transform, Vector3.zero).AddComponent<Shadow>();
		foreach (string icon in new[] { "ParkIcon", "AttentionIcon", "ReadyIcon", "ServiceIcon" })
			Make.Quad(icon, g.transform, Vector3.up * 0.5f).SetActive(false);
		var progress = Make.Obj("Progress", g.transform, Vector3.up * 0.5f);
		for (int i = 0; i < 6; i++) Make.Quad("Icon" + i, progress.transform, Vector3.zero);
		if (helicopter) {
			var rotor = Make.Obj("HeliRotor", g.transform).AddComponent<HeliRotor>();
			rotor.images = new GameObject[3];
			for (int i = 0; i < 3; i++) rotor.images[i] = Make.Quad("Image" + i, rotor.transform, Vector3.zero);
		}
		return g;
	}

	/// <summary>A service vehicle: collider, sound, model and the headlights it shows at night.</summary>
	static Vehicle Car(string name, Transform parent)
	{
		var g = Make.Obj(name, parent);
		Make.Box(g, new Vector3(0.5f, 0.5f, 0.5f));
		g.AddComponent<AudioSource>();
		var vehicle = g.AddComponent<Vehicle>();
		vehicle.centralLength = 1;
		vehicle.sideLenght = 0.8f;
		vehicle.movingSound = Make.Clip("Engine");
		vehicle.actionSound = Make.Clip("Working");
		Make.Quad("Model", g.transform, Vector3.zero);
		var lights = Make.Quad("Headlights", g.transform, new Vector3(0, 0, 0.3f));
		g.AddComponent<VehicleEnvironmentObserver>().renderers.Add(lights.GetComponent<Renderer>());
		return vehicle;
	}

	/// <summary>A cargo train: the "Head" that drives and two wagons, each with its full and empty model.</summary>
	static GameObject Train(string name)
	{
		var g = Make.Obj(name, null);
		var head = Car("Head", g.transform);
		for (int i = 1; i <= 2; i++) {
			var wagon = Make.Obj("Wagon" + i, g.transform, new Vector3(0, 0, -0.6f * i));
			Make.Box(wagon, new Vector3(0.5f, 0.5f, 0.5f));
			wagon.AddComponent<VFollow>().parentObject = head;
			Make.Quad("ModelFull", wagon.transform, Vector3.zero);
			Make.Quad("ModelEmpty", wagon.transform, Vector3.zero);
		}
		return g;
	}

	/// <summary>The de-icer: a vehicle with the cannon arm turning about its joint and three sprays.</summary>
	static GameObject DeIcer()
	{
		var vehicle = Car("DeIcer", null);
		var deicer = vehicle.gameObject.AddComponent<Deicer>();
		deicer.joint1 = Make.Obj("Joint1", vehicle.transform, new Vector3(0, 0.3f, 0)).transform;
		deicer.arm1 = Make.Quad("Arm1", deicer.joint1, Vector3.zero).transform;
		deicer.joint2 = Make.Obj("Joint2", deicer.arm1, new Vector3(0, 0.2f, 0)).transform;
		deicer.arm2 = Make.Quad("Arm2", deicer.joint2, new Vector3(-0.5f, 0, 0)).transform;
		deicer.emitterLeft = Make.Obj("EmitterLeft", deicer.arm2).AddComponent<ParticleEmitter>();
		deicer.emitterRight = Make.Obj("EmitterRight", deicer.arm2).AddComponent<ParticleEmitter>();
		deicer.emmiterBack = Make.Obj("EmitterBack", vehicle.transform, new Vector3(0, 0, -0.3f)).transform;
		return vehicle.gameObject;
	}
}
