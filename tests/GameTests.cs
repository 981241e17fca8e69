/*
 * These tests play the game scene through the host, one 0.1 s frame at a time, and check what the
 * player would see: landings, taxiing, servicing, take-offs, weather, the A380 event, scoring and
 * game over. Play starts the scene, and Until steps frames until a condition holds or its time
 * runs out. At, Park and Press build on Until to find an idle plane, send it to a stand and press
 * its button. Fixed random seeds, and NoSpawns acting through the reflective Private, keep the
 * runs repeatable. The last tests call Game helpers, A380Logic, the cronometer and Dijkstra
 * directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using A = ActionBar.actions;

/// <summary>The game scene "iPad_Game" played through its objects, and the rules they rest on.</summary>
public class GameTests
{
	/// <summary>
	/// The property reads Game.instance on every use, so it always follows the scene that the
	/// latest Play started.
	/// </summary>
	static Game G => Game.instance;

	/// <summary>The game scene at 10 frames a second, on the given level and platform.</summary>
	static void Play(Game.Level level = Game.Level.hard, string platform = "WindowsPlayer")
	{
		Game.gameLevel = level;
		World.Start("--platform", platform, "iPad_Game");
		// With 0.1 s frames, Until's time limits become frame counts; 40 seconds, for example,
		// means at most 400 steps.
		Host.frameTime = 0.1f;
	}

	static bool Until(Func<bool> done, float seconds)
	{
		// done is tested before each step, so a condition that already holds runs no frame at all.
		// It is tested once more after the loop, so a condition met on the last allowed frame
		// still counts. With seconds at 1, at most 10 steps run.
		for (float t = 0; t < seconds && !done(); t += Host.frameTime) Host.Step();
		return done();
	}

	static Airplane[] Planes() => (Airplane[])UnityEngine.Object.FindObjectsOfType(typeof(Airplane));
	/// <summary>
	/// A plane counts as at a node only when it has landed there, stopped, and has nothing under
	/// way.
	/// </summary>
	static Airplane At(string node) => Planes().FirstOrDefault(p => p.landed && p.inNode == node && !p.moving && !p.busy);
	static bool Shown(string path) => GameObject.Find(path) != null;
	/// <summary>
	/// The icons are children of the plane. A missing name gives a null from Find and then a
	/// NullReferenceException here.
	/// </summary>
	static bool Icon(Airplane plane, string icon) => plane.transform.Find(icon).gameObject.activeSelf;
	static Queue<A> Queue(params A[] actions) => new Queue<A>(actions);

	/// <summary>The plane landed at the runway end, taxied to the stand and waiting there.</summary>
	static Airplane Park(string runwayEnd, string stand)
	{
		Assert.True(Until(() => At(runwayEnd) != null, 40));
		var plane = At(runwayEnd);
		Program.Click(plane.gameObject);
		World.Click(stand);
		// Being idle at the stand is not enough: Park must also have left the front of the queue.
		Assert.True(Until(() => plane.inNode == stand && !plane.busy && plane.currentAction != A.Park, 25));
		return plane;
	}

	/// <summary>Selects the plane and presses the action button the bar shows for it.</summary>
	static void Press(Airplane plane, string button)
	{
		Program.Click(plane.gameObject);
		Assert.True(Shown("ActionBar/" + button));
		World.Click(button);
	}

	static Vector3 FlyOff(Airplane plane)
	{
		var last = plane.transform.position;
		// The last position is recorded on every frame while the plane exists. !plane turns true
		// once it is destroyed, so the point returned is where it was last seen.
		Assert.True(Until(() => { if (plane) last = plane.transform.position; return !plane; }, 40));
		return last;
	}

	/// <summary>No further spawns (take-offs go on); the A380's call still brings one.</summary>
	static void NoSpawns() => Private("spawnTimer", 1e6f);

	static object Private(string field, object value = null)
	{
		// A null value means read only, so this helper cannot set a field to null. A misspelt name
		// gives a null FieldInfo and then an exception.
		var f = typeof(Game).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
		if (value != null) f.SetValue(G, value);
		return f.GetValue(G);
	}

	[Fact]
	public void PlanesLandOnRunwayAThenBAfterTheAlertAndWaitWithTheParkIcon()
	{
		// As a phone: the Mobile resources.
		Play(Game.Level.hard, "Android");
		// The alert must show before any plane has landed, and must be gone once the first plane
		// stands at 71.
		Assert.True(Until(() => Shown("AlertA/Alert"), 5));
		Assert.DoesNotContain(Planes(), p => p.landed);
		Assert.True(Until(() => At("71") != null, 15));
		Assert.False(Shown("AlertA/Alert"));
		Assert.True(Icon(At("71"), "ParkIcon"));
		Assert.True(Until(() => At("381") != null, 30));
		Assert.True(Icon(At("381"), "ParkIcon"));
		// One plane has landed at each runway end: 71 and then 381.
		Assert.Equal(2, G.landedCount);
	}

	[Fact]
	public void AClickedPlaneShowsTheFreeStandsAndTaxisToTheChosenOne()
	{
		Play();
		Assert.True(Until(() => At("71") != null, 20));
		var plane = At("71");
		// For a plane without a fault the queue starts Park, Atention, Bus, as the GenerateQueue
		// test shows. rest therefore holds the optional pairs that follow.
		var rest = plane.actionList.Skip(3).ToList();
		Program.Click(plane.gameObject);
		// S1 gets TapMark and the other stands get TapMark2. Enumerable.Range(2, 7) yields 2
		// through 8.
		Assert.True(Shown("S1/TapMark"));
		Assert.All(Enumerable.Range(2, 7), i => Assert.True(Shown("S" + i + "/TapMark2")));
		World.Click("S1");
		// Once a stand is chosen, the marks on the others go away.
		Assert.False(Shown("S2/TapMark2"));
		// The ramp stand: its bus comes on its own, so Park, Atention and Bus are done on arrival.
		Assert.True(Until(() => plane.inNode == "S1" && !plane.busy && plane.actionList.SequenceEqual(rest.Concat(new[] { A.Bus, A.Ready, A.TakeOff })), 25));
		Assert.True(Icon(plane, "AttentionIcon"));

		var second = Park("381", "S6");
		// At an ordinary stand, Atention and Bus stay at the front once Park is done, and the
		// queue ends with Atention, Bus, Ready, TakeOff.
		Assert.Equal(new[] { A.Atention, A.Bus }, second.actionList.Take(2));
		Assert.Equal(new[] { A.Atention, A.Bus, A.Ready, A.TakeOff }, second.actionList.Skip(second.actionList.Count - 4));
		Assert.True(Icon(second, "AttentionIcon"));
		Assert.False(Shown("S1/TapMark"));
	}

	[Fact]
	public void TheActionBarSendsTheRightSizedVehicleAndAWrongSizeIsAMistake()
	{
		Play();
		var plane = Park("71", "S2");
		NoSpawns();
		// The queue is replaced so that the bus task comes first and bags follow later, in a known
		// order.
		plane.actionList = Queue(A.Atention, A.Bus, A.Atention, A.Bags, A.Ready, A.TakeOff);
		Press(plane, "BusButton");
		Assert.True(Shown("BusMenu/Size3"));
		// Over five mistake-free seconds have built up, so the reset after the wrong choice is
		// visible.
		Assert.True(G.secondsWithoutMistakes > 5);
		// For a size of 1, 2 or 3, size % 3 + 1 always gives a different size: 1 gives 2, 2 gives
		// 3, and 3 gives 1.
		World.Click("BusMenu/Size" + (plane.size % 3 + 1));
		Host.Step();
		Assert.True(Shown("ActionBar/BusMenuError"));
		// A wrong size drops the mistake-free time to under a second and sends no vehicle.
		Assert.InRange(G.secondsWithoutMistakes, 0, 1);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(Vehicle)));

		World.Click("BusMenu/Size" + plane.size);
		Assert.False(Shown("ActionBar/BusMenu"));
		Assert.True(Until(() => UnityEngine.Object.FindObjectOfType(typeof(Vehicle)) != null, 1));
		var bus = (Vehicle)UnityEngine.Object.FindObjectOfType(typeof(Vehicle));
		Assert.True(int.TryParse(bus.name, out _));
		Assert.True(Until(() => plane.transform.Find("Progress/Icon3").gameObject.activeSelf, 20));
		// The bus is destroyed when its job is done, and the queue moves on to the next Atention.
		Assert.True(Until(() => !bus && plane.currentAction == A.Atention, 20));

		Press(plane, "BagsButton");
		Assert.True(Until(() => UnityEngine.Object.FindObjectOfType(typeof(VFollow)) != null, 1));
		// The train is the parent of its VFollow wagons. Wagon1 shows its empty model first and
		// its full model once loaded.
		var train = ((VFollow)UnityEngine.Object.FindObjectOfType(typeof(VFollow))).transform.parent;
		Assert.True(train.Find("Wagon1/ModelEmpty").gameObject.activeSelf);
		Assert.True(Until(() => train.Find("Wagon1/ModelFull").gameObject.activeSelf, 20));
		Assert.True(Until(() => !train && plane.currentAction == A.Ready, 20));
		Assert.True(Icon(plane, "ReadyIcon"));
	}

	[Fact]
	public void AFaultLandingIsRepairedAtTheServiceNodeWithTheFastBonus()
	{
		Play();
		// The test relies on seed 2 together with landedCount 8 giving the plane at 71 a fault.
		// Other values may give a plain landing.
		UnityEngine.Random.InitState(2);
		G.landedCount = 8;
		Assert.True(Until(() => At("71") != null, 20));
		var plane = At("71");
		NoSpawns();
		Assert.Equal(A.ServiceAtention, plane.currentAction);
		Assert.True(Icon(plane, "ServiceIcon"));
		Press(plane, "ServiceButton");
		// Sending the plane to service straight away scores 20 at once.
		Assert.Equal(20, G.score);
		Assert.True(Until(() => plane.inNode == "SV1" && plane.currentAction == A.Park && !plane.busy, 30));
		Assert.True(Icon(plane, "ParkIcon"));
		Assert.Equal(1, Stats.aircraftServiced);
		Program.Click(plane.gameObject);
		World.Click("S4");
		Assert.True(Until(() => plane.inNode == "S4" && plane.currentAction == A.Atention, 25));
	}

	[Fact]
	public void AReadyPlaneTakesOffFromTheCloserRunwayAndScores()
	{
		Play();
		var a = Park("71", "S3");
		var b = Park("381", "S6");
		NoSpawns();
		foreach (var plane in new[] { a, b }) {
			plane.actionList = Queue(A.Ready, A.TakeOff);
			Host.Step();
			Press(plane, "TakeOffButton");
		}
		// Each plane departs from the runway end nearer its stand: S3 by node 50 and S6 by node
		// 371. Its last seen position must lie within 0.5 of that node.
		Assert.True((FlyOff(a) - GameObject.Find("Nodes/50").transform.position).magnitude < 0.5f);
		Assert.True((FlyOff(b) - GameObject.Find("Nodes/371").transform.position).magnitude < 0.5f);
		Assert.Equal(2, G.score);
		Assert.Equal(2, Stats.aircraftSentOff);
	}

	[Fact]
	public void AHelicopterLandsOnThePadWithItsRotorAndDeparts()
	{
		Play(Game.Level.easy);
		// On easy, the helicopter must land on its pad at node 330 within 90 seconds.
		Assert.True(Until(() => At("330") != null, 90));
		var heli = At("330");
		NoSpawns();
		var rotor = heli.GetComponentInChildren<HeliRotor>();
		Assert.Equal("H", heli.planeType);
		Assert.Equal(new[] { A.Atention, A.Bus }, heli.actionList.Take(2));
		Assert.True(Until(() => rotor.images[0].activeSelf, 4));
		heli.actionList = Queue(A.Ready, A.TakeOff);
		Host.Step();
		Press(heli, "TakeOffButton");
		var pad = heli.transform.position;
		int frames = 0;
		// Frames are counted until the rotor is fully spun up, with 50 frames at most, and the
		// helicopter must not leave its pad meanwhile. At 0.1 s a frame, 25 to 40 frames means 2.5
		// to 4 seconds of spin-up.
		for (; !rotor.IsFullRotated && frames < 50; frames++) {
			Assert.Equal(pad, heli.transform.position);
			Host.Step();
		}
		Assert.InRange(frames, 25, 40);
		Assert.True(rotor.images[2].activeSelf);
		Assert.True((FlyOff(heli) - GameObject.Find("Nodes/heli_departure").transform.position).magnitude < 0.5f);
		Assert.Equal(1, G.score);
	}

	[Fact]
	public void TheA380CountdownForcesItsLandingWithTheFlashingAlert()
	{
		Play();
		// The loop below lowers the countdown one second per call, as the A380Logic test shows,
		// and so walks it down to 3 without waiting.
		NoSpawns();
		while (G.a380Logic.A380TimeSec != 3) G.a380Logic.DecreaseA380Time();
		Host.Run(1);
		// While time is left, the HUD shows "A380: " and the seconds. Once the A380 is due, it
		// shows "A380" alone.
		Assert.StartsWith("A380: ", GameObject.Find("HUD/A380Text").GetComponent<TextMesh>().text);
		Assert.True(Until(() => Shown("AlertA/A380Effect"), 5));
		Assert.Equal("A380", GameObject.Find("HUD/A380Text").GetComponent<TextMesh>().text);
		var frame = GameObject.Find("AlertA/A380Effect/Frame1").GetComponent<UIElement>();
		bool shown = frame.show;
		// The alert frame blinks: its show flag must flip within one second.
		Assert.True(Until(() => frame.show != shown, 1));
		Assert.True(Until(() => At("71") != null, 15));
		var a380 = At("71");
		Assert.Equal("A380", a380.planeType);
		Assert.False(Shown("AlertA/A380Effect"));
		Assert.False(G.a380Logic.IsA380Needed);
		Program.Click(a380.gameObject);
		// The A380 may use only S3. Every other stand is unmarked, including the ramp stand S1.
		Assert.True(Shown("S3/TapMark2"));
		Assert.False(Shown("S1/TapMark"));
		Assert.All(new[] { 2, 4, 5, 6, 7, 8 }, i => Assert.False(Shown("S" + i + "/TapMark2")));
	}

	[Fact]
	public void WinterAndNightBringSnowTrucksDeIcingAndLightsThenPass()
	{
		Play();
		var plane = Park("71", "S2");
		plane.actionList = Queue(A.Ready, A.TakeOff);
		NoSpawns();
		UnityEngine.Random.InitState(4);
		// The test relies on seed 4 with seasonTimer 0 bringing winter at night within one second.
		G.seasonTimer = 0;
		Assert.True(Until(() => G.isWinter && G.isNight && G.weather.currentStation == Weather.Station.Winter, 1));
		Assert.True(G.storm.GetComponent<ParticleEmitter>().emit);
		Assert.True(Until(() => !G.IsLanesAvalible(), 1));
		// A bus made during a winter night must have its headlights on after a single frame.
		var bus = UnityEngine.Object.Instantiate(Resources.Load("Desktop/iPad_Bus")) as GameObject;
		Host.Step();
		Assert.True(bus.transform.Find("Headlights").GetComponent<Renderer>().enabled);
		UnityEngine.Object.Destroy(bus);
		Press(plane, "DeIceButton");
		Assert.True(Until(() => plane.deIced && Icon(plane, "ReadyIcon"), 40));
		Assert.Equal(1, Stats.aircraftDeiced);
		Assert.True(Until(() => Shown("RunwayA/StreetLines") && Shown("RunwayB/StreetLines"), 20));
		Assert.True(GameObject.Find("Lights/Light1").GetComponent<Light>().intensity > 0.9f);
		// Night puts the ambient light at grey 0.2 and day puts it back at 1, each compared to 3
		// decimals.
		Assert.Equal(0.2f, RenderSettings.ambientLight.grayscale, 3);
		Assert.True(G.weather.GetComponent<Renderer>().sharedMaterial.GetFloat("_BlendValue") > 0.9f);

		// Winter and night must both end within 50 seconds, and the runway lines and lights must
		// follow them.
		Assert.True(Until(() => !G.isWinter && !G.isNight, 50));
		Assert.Equal(Weather.Station.Summer, G.weather.currentStation);
		Assert.True(Until(() => !Shown("RunwayA/StreetLines"), 15));
		Assert.True(G.IsLanesAvalible());
		Assert.True(Until(() => GameObject.Find("Lights/Light1").GetComponent<Light>().intensity == 0, 5));
		Assert.Equal(1f, RenderSettings.ambientLight.grayscale, 3);
		Program.Click(plane.gameObject);
		// Once winter is over, the plane's bar offers take-off again.
		Assert.True(Shown("ActionBar/TakeOffButton"));
	}

	[Fact]
	public void TheStormTrucksAndDeicerEndWhereTheyShouldWhenStoppedAndStartedAgain()
	{
		Play();
		NoSpawns();
		var emitter = G.storm.GetComponent<ParticleEmitter>();
		Host.Run(11);
		// After 11 seconds the snow must drift at a speed of 0.1, to 3 decimals.
		Assert.Equal(0.1f, emitter.worldVelocity.magnitude, 3);

		// Winter ends while the trucks drive: they park at the lane's end.
		UnityEngine.Random.InitState(4);
		G.seasonTimer = 0;
		var truck = G.snowTucks[0];
		Assert.True(Until(() => truck.isActive, 25));
		G.seasonTimer = 0;
		Assert.True(Until(() => G.weather.currentStation == Weather.Station.Summer, 6));
		// Summer must stop the truck within three frames, at or beyond its end z.
		Assert.True(Until(() => !truck.isActive, 0.3f));
		Assert.True(truck.transform.localPosition.z >= truck.positionEndZ);

		// Snow started again within the fade-out keeps falling.
		G.storm.StartSnowing();
		Host.Run(11);
		Assert.True(emitter.emit);

		// The de-icer's arm turns to its target and back, each time.
		var deicer = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Desktop/iPad_DeIcer"))).GetComponent<Deicer>();
		Host.Step();
		var target = new GameObject("Target").transform;
		// The target is placed 1 below and 3 ahead of the arm, far enough off that aiming at it
		// swings the arm's right axis by more than 45 degrees.
		target.position = deicer.arm2.position + new Vector3(0, -1, 3);
		var start = deicer.arm2.right;
		// Two rounds check that a second clean turns the arm again. Being back home means within 2
		// degrees of the start.
		for (int i = 0; i < 2; i++) {
			deicer.CleanTarget(target);
			Host.Run(20);
			Assert.True(Vector3.Angle(start, deicer.arm2.right) > 45);
			deicer.StopCleaning();
			Host.Run(20);
			Assert.True(Vector3.Angle(start, deicer.arm2.right) < 2);
		}
	}

	[Fact]
	public void TheHudCountsTimeAndScoreAndItsButtonPausesUnderTheMenu()
	{
		Play();
		Game.isPlaying = true;
		Host.Run(3);
		// The timer reads hh:mm:ss of play time, so 3 seconds of frames read 00:00:03.
		Assert.Equal("00:00:03", GameObject.Find("HUD/Timer").GetComponent<TextMesh>().text);
		G.score = 42;
		Host.Run(1);
		// The score is padded to four digits, so 42 shows as "0042".
		Assert.Equal("0042", GameObject.Find("HUD/Score").GetComponent<TextMesh>().text);
		Assert.False(Shown("HUD/A380Text"));
		World.Click("MenuButton");
		Host.Step();
		// The menu pauses by setting timeScale to 0. The two seconds it is open add nothing, so
		// the timer goes from 04 to 05 only after play resumes.
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(NewMenu)));
		Host.Run(2);
		Assert.Equal("00:00:04", GameObject.Find("HUD/Timer").GetComponent<TextMesh>().text);
		World.Click("ContinueButton");
		Host.Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(NewMenu)));
		Host.Run(1);
		Assert.Equal("00:00:05", GameObject.Find("HUD/Timer").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ALapWithTenPendingPlanesPaysTheBonus()
	{
		Play();
		// Landed planes parked until ten are pending.
		Func<bool> ten = () => (int)Private("bonusCount") == 10;
		// Each landed plane goes to the next stand, S1, S2 and so on, until bonusCount, read by
		// reflection, reaches 10.
		for (int stand = 1; !ten(); stand++) {
			Assert.True(Until(() => ten() || At("71") != null || At("381") != null, 40));
			var plane = At("71") ?? At("381");
			if (plane == null) break;
			Program.Click(plane.gameObject);
			World.Click("S" + stand);
			Assert.True(Until(() => plane.inNode == "S" + stand || ten(), 25));
		}
		NoSpawns();
		// No score may appear for 28 seconds. The lap must then pay 10 within 6 more seconds and
		// empty bonusCount.
		Host.Run(28);
		Assert.Equal(0, G.score);
		Assert.True(Until(() => G.score == 10, 6));
		Assert.Equal(0, (int)Private("bonusCount"));
	}

	[Fact]
	public void ACollisionEndsTheGameWithTheBlinkAndTheSavedGameOverScreen()
	{
		Play();
		int games = Stats.gamesCount;
		// Left alone, the game must end within 90 seconds. At that point exactly one plane that
		// has not landed stands at node 0, and a landed plane waits at 71.
		Assert.True(Until(() => G.gameOver, 90));
		var crashed = Planes().Single(p => !p.landed && p.inNode == "0");
		Assert.NotNull(At("71"));
		Assert.True(Until(() => Time.timeScale == 0, 1));
		bool seen = crashed.model.activeSelf;
		// The crashed model blinks: its active state must flip within half a second.
		Assert.True(Until(() => crashed.model.activeSelf != seen, 0.5f));
		Assert.True(Until(() => UnityEngine.Object.FindObjectOfType(typeof(NewGameOverMenu)) != null, 4));
		Assert.True(Until(() => Stats.gamesCount == games + 1, 1));
		var screens = ((UIStatesController)UnityEngine.Object.FindObjectOfType(typeof(UIStatesController))).states;
		// Of the UI states, only the sixth (index 5), the game-over screen, is shown.
		Assert.Equal(screens[5], screens.Single(s => s.show));
	}

	[Fact]
	public void VehiclesWaitForMovingVehiclesAheadAndResolveAStandoff()
	{
		Play();
		NoSpawns();
		var one = Car("1");
		var two = Car("2");
		// Head-on along the eastbound lane.
		one.StartCoroutine(one.MoveV("LS1", "LS7", false, false));
		two.StartCoroutine(two.MoveV("LS7", "LS1", false, false));
		// Each vehicle must record the other as the one in its way.
		Assert.True(Until(() => one.impactedVehicle == "2" && two.impactedVehicle == "1", 20));
		// The greater name drives on through the standoff; the other waits its half second.
		Vector3 held = one.transform.position, going = two.transform.position;
		// 0.3 seconds falls within the half-second wait, so one must not have moved while two has.
		Host.Run(0.3f);
		Assert.Equal(held, one.transform.position);
		Assert.NotEqual(going, two.transform.position);
		Assert.True(Until(() => !one.moving && !two.moving, 20));
		Assert.True((one.transform.position - GameObject.Find("LS7").transform.position).magnitude < 0.5f);
		// Each ends at the other's start, so the standoff resolves rather than locking.
		Assert.True((two.transform.position - GameObject.Find("LS1").transform.position).magnitude < 0.5f);
	}

	static Vehicle Car(string name)
	{
		// The name given here is what impactedVehicle reports, so the standoff check can compare
		// by name.
		var bus = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Desktop/iPad_Bus"));
		bus.name = name;
		return bus.GetComponent<Vehicle>();
	}

	[Fact]
	public void GetNextSpawnNarrowsWithTheLevelAndTheGameLength()
	{
		Play();
		// Each row holds a level, a gameLength, and the range every draw must fall in. Easy starts
		// at 30 to 40 and reaches 10 to 20 by 600. Each 300 of length lowers a level's range by
		// 10. Twenty draws are made per row because the value is random.
		foreach (var (level, length, min, max) in new[] { (Game.Level.easy, 0, 30, 40), (Game.Level.easy, 300, 20, 30),
				(Game.Level.medium, 0, 20, 30), (Game.Level.medium, 300, 10, 20), (Game.Level.hard, 0, 10, 20), (Game.Level.easy, 600, 10, 20) }) {
			Game.gameLevel = level;
			Stats.gameLength = length;
			for (int i = 0; i < 20; i++) Assert.InRange(G.GetNextSpawn(), min, max);
		}
	}

	[Fact]
	public void GenerateQueuePutsTheFixedStepsFirstAndAtentionBeforeEachOptionalTask()
	{
		Play();
		// GenerateQueue is private and takes the fault flag and the heli flag.
		var generate = typeof(Game).GetMethod("GenerateQueue", BindingFlags.Instance | BindingFlags.NonPublic);
		// Each row gives the fault and heli flags, the fixed head and the fixed tail the queue
		// must have.
		foreach (var (fault, heli, head, tail) in new[] {
				(false, false, new[] { A.Park, A.Atention, A.Bus }, new A[0]),
				(true, false, new[] { A.ServiceAtention, A.Service, A.Park, A.Atention, A.Bus }, new A[0]),
				(false, true, new[] { A.Atention, A.Bus }, new[] { A.Atention, A.Bus, A.Ready, A.TakeOff }) })
			for (int seed = 0; seed < 20; seed++) {
				// Twenty seeds cover the random choice of optional tasks.
				UnityEngine.Random.InitState(seed);
				var queue = ((Queue<A>)generate.Invoke(G, new object[] { fault, heli })).ToArray();
				Assert.Equal(head, queue.Take(head.Length));
				Assert.Equal(tail, queue.Skip(queue.Length - tail.Length));
				// Between head and tail come one or more Atention-task pairs. optional[i + 1] is
				// read, so an odd count fails with an index error.
				var optional = queue.Skip(head.Length).Take(queue.Length - head.Length - tail.Length).ToArray();
				Assert.NotEmpty(optional);
				for (int i = 0; i < optional.Length; i += 2) {
					Assert.Equal(A.Atention, optional[i]);
					Assert.Contains(optional[i + 1], new[] { A.Bags, A.Package, A.Meal, A.Gas });
				}
			}
	}

	[Fact]
	public void A380LogicCountsDownAfterItsDelayAndAsksForTheLanding()
	{
		Play();
		NoSpawns();
		var logic = new A380Logic();
		Assert.Null(logic.HUDUpdateMessage());
		// 276 calls take the time from the start of the delay to -277, and the next call switches
		// to the 120-second countdown.
		for (int i = 0; i < 276; i++) logic.DecreaseA380Time();
		Assert.Equal(-277, logic.A380TimeSec);
		logic.DecreaseA380Time();
		Assert.Equal(A380Logic.COUNTDOWN_A380_TIME_SEC, logic.A380TimeSec);
		Assert.Equal("A380: 120", logic.HUDUpdateMessage());
		// 119 more calls leave 1 second, with the A380 not yet needed. The 120th call makes it
		// needed.
		for (int i = 0; i < 119; i++) logic.DecreaseA380Time();
		Assert.False(logic.IsA380Needed);
		logic.DecreaseA380Time();
		Assert.True(logic.IsA380Needed);
		Assert.Equal("A380", logic.HUDUpdateMessage());
		// StartLanding plus one more tick marks the landing as begun. A380Landing then clears both
		// flags and the HUD message.
		logic.StartLanding();
		logic.DecreaseA380Time();
		Assert.True(logic.IsA380LandingStarted);
		logic.A380Landing();
		Assert.False(logic.IsA380Needed || logic.IsA380LandingStarted);
		Assert.Null(logic.HUDUpdateMessage());
	}

	[Fact]
	public void CronRaisesItsLapEveryLapSecondsUntilReset()
	{
		Play();
		NoSpawns();
		var cron = G.cronometer;
		int laps = 0;
		cron.OnLapComplete += () => laps++;
		cron.StartTimer(3);
		// A start while the timer is running is ignored. 6.05 seconds at a 3-second lap gives 2
		// laps, where a 1-second lap would have given 6.
		cron.StartTimer(1);
		Host.Run(6.05f);
		Assert.Equal(2, laps);
		// No lap comes while paused. After resuming, the third lap lands within 3.05 seconds, so
		// the lap time carried through the pause.
		cron.PauseTimer();
		Host.Run(4);
		Assert.Equal(2, laps);
		cron.ResumeTimer();
		Host.Run(3.05f);
		Assert.Equal(3, laps);
		// After a reset, no lap comes even though 4 seconds pass.
		cron.ResetTimer();
		Host.Run(4);
		Assert.Equal(3, laps);

		// A start within a second of a reset, or a resume within a second of a pause, still counts once.
		cron.StartTimer(3);
		Host.Run(0.5f);
		cron.ResetTimer();
		cron.StartTimer(3);
		// The lap counts from the new start: none comes by 2.8 seconds. Had it counted from the
		// old start 0.5 seconds earlier, a lap would have fallen at 2.5.
		Host.Run(2.8f);
		Assert.Equal(3, laps);
		Host.Run(0.4f);
		Assert.Equal(4, laps);
		cron.PauseTimer();
		cron.ResumeTimer();
		Host.Run(2.8f);
		Assert.Equal(4, laps);
		Host.Run(0.4f);
		Assert.Equal(5, laps);
	}

	[Fact]
	public void DijkstraFindsTheShortestRouteAroundBusyNodes()
	{
		Play();
		NoSpawns();
		// The route lists nodes from the target back to the start. Making TS3 busy forces the long
		// way round by the TN nodes. With TN0 busy as well, no route is left and the path stays
		// empty.
		Assert.Equal(new[] { "S1", "TS1", "TS2", "TS3", "TS4", "71" }, Route("71", "S1"));
		GameObject.Find("TS3").GetComponent<Node>().busy = true;
		Assert.Equal(new[] { "S1", "TS1", "TS0", "TN0", "TN1", "TN2", "TN3", "TN4", "TN5", "TN6", "TS6", "TS5", "TS4", "71" }, Route("71", "S1"));
		GameObject.Find("TN0").GetComponent<Node>().busy = true;
		Assert.Empty(Route("71", "S1"));
	}

	static List<string> Route(string from, string to)
	{
		var path = new List<string>();
		bool done = false;
		// This waits for Dijkstra to finish filling path and only then sets done, so Until can
		// poll for the end.
		IEnumerator Search()
		{
			// Dijkstra fills the list it is given, and that same list is what Route returns.
			yield return Tools.instance.StartCoroutine(Tools.instance.Dijkstra(from, to, path, G.pGraph));
			done = true;
		}
		Tools.instance.StartCoroutine(Search());
		Assert.True(Until(() => done, 5));
		return path;
	}

	[Fact]
	public void ServedPlanesScoreOneEachWithMilestoneBonuses()
	{
		Play();
		NoSpawns();
		var scores = new Dictionary<int, int>();
		for (int served = 1; served <= 100; served++) {
			// The score is read straight after each start, so the test needs the score to change
			// before the coroutine first yields.
			G.StartCoroutine(G.PlaneServed(null));
			scores[served] = G.score;
		}
		// Each plane scores one point, plus milestone bonuses. 10 planes give 20 and 49 give 89;
		// the 50th then adds 51 to reach 140, and 100 planes give 330.
		Assert.Equal(20, scores[10]);
		Assert.Equal(89, scores[49]);
		Assert.Equal(140, scores[50]);
		Assert.Equal(330, scores[100]);
		Assert.Equal(100, Stats.aircraftSentOff);
	}
}
