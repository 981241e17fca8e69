/*
 * Runs one airport game session. A coroutine loop that advances once per frame spawns planes onto
 * two runways. It alternates a 270-second normal phase with a 60-second winter or night phase and
 * drains per-runway take-off queues. Player taps select a plane, send it to a parking node and
 * dispatch ground vehicles that work through the plane's queue of actions. Update only counts the
 * timers down and GameLoop reads them. Lane flags shared through the singleton coordinate the
 * landing and take-off coroutines that run at once. Scores and Stats counters change as planes
 * land and are served, and once gameOver is set the game pauses and loads the menu after a timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class Game : MonoBehaviour {
	public const string MOBILE_RESOURCES_FOLDER = "Mobile";
	public const string DESKTOP_RESOURCES_FOLDER = "Desktop";
	public const bool DEBUG_ENABLE_AUTO_PILOT = false;
	
	/// <summary>
	/// Public tuning values for credit changes; nothing in this class reads them.
	/// </summary>
	public const int CREDIT_UP = 2;
	public const int CREDIT_DOWN = 5;
	
	/// <summary>
	/// Seconds between game over and loading the menu scene.
	/// </summary>
	private const float GAME_OVER_TIMER = 2f;
	
	public static string deviceSuffix;
	/// <summary>
	/// Singleton set in Awake, so other scripts can reach the running game from their Start.
	/// </summary>
	public static Game instance;
	
	
	static public float volume;
	static public bool musicEnabled,
						ambientNoiseEnabled,
						soundFxEnabled,
						buttonsSoundEnabled;
	
	static public bool localized;
	static public bool isPlaying;
	static public bool finishedGame;
	static public  bool started;
	
	//Events
	public static Action<bool, bool> onWeaterNormalize;
	public static Action<Airplane> onPlaneServed;
	public static Action<Airplane> onPark;
	public static Action onServed;
	public static Action<Airplane> onService;
	
	public event System.Action<bool, bool> OnEnvironmentChanged;
	
	public enum Level {
		easy,
		medium,
		hard
	}
	
	/// <summary>
	/// Spawn-interval ranges in seconds, as low and high pairs per difficulty tier; GetNextSpawn
	/// picks a random value between the pair of the current tier.
	/// </summary>
	public float easyL = 30, easyH = 40;
	public float mediumL = 20, mediumH = 30;
	public float hightL = 10, highH = 20;
	
	/// <summary>
	/// Game-length thresholds at which GetNextSpawn moves to a faster tier for the easy and medium
	/// levels.
	/// </summary>
	public int firstDificultyUp = 300;
	public int nextDificultyUp = 600;
	public int maxCredit = 100;
	
	public static Level gameLevel = Level.hard;
	
	public readonly A380Logic a380Logic = new A380Logic();
	
	private bool _planeSet;
	/// <summary>
	/// Setting this also drives the action bar: true shows the selected plane's next action through
	/// UpdateActionBar, and false starts a full reset of the bar.
	/// </summary>
	public bool planeSet {
		get { 
			return (_planeSet); 
		}
		set {
			_planeSet = value;
			
			if(_planeSet) {
				UpdateActionBar();
			} else {
				StartCoroutine(actionBar.ResetAll());
			}
		}
	}	
	
	[HideInInspector]
	public int secondsWithoutMistakes;
	/// <summary>
	/// The float cast avoids integer division. The starting credit of 50 out of 100 gives 0.5.
	/// </summary>
	public float creditPercent {
		get {
			return (float)credit / maxCredit;
		}
	}
		
	public ActionBar actionBar;
	
	/// <summary>
	/// Incremented and decremented in the same call inside PlaneSpawning, so at that point it stays
	/// at its previous value.
	/// </summary>
	public int waitingList;
	public int credit;
	
	public bool isWinter;
	public bool isNight;
	public bool gameOver;
		
	public SnowTruck[] snowTucks;
	public HUD hud;
	public Weather weather;
	public SnowStorm storm;
	public AlertLanding landingAlertA, landingAlertB;
	public Cron cronometer;
	
	public bool selecting;
	
	public Node destination;
	/// <summary>
	/// Points drawn as a red path by OnDrawGizmos; Start creates it empty.
	/// </summary>
	private List<Vector3> nodesTotarget;
	public int landedCount;
	
	
	public AudioClip landingSound;
	public AudioClip clickSound;
	public AudioClip objectiveSound;
	public AudioClip gameOverSound;
	public AudioClip errorSound;
	
	public Node[] serviceNodes;
	public List<Airplane> landedPlanes;
	public Transform spawm;
	public Transform pGraph;
	public Transform vGraph;
	
	public Airplane plane;
	public bool laneAFree, laneBFree;
	/// <summary>
	/// Set for the whole time a take-off coroutine drains its lane's queue, so a second TakeOff
	/// coroutine for the same lane waits instead of launching in parallel.
	/// </summary>
	private bool bBusy, aBusy;
	/// <summary>
	/// Seconds left in the current weather phase; Update counts it down and GameLoop switches phase
	/// when it reaches zero.
	/// </summary>
	public float seasonTimer;
	private float spawnTimer;
	/// <summary>
	/// bonusCount rises with each spawn and falls with each served plane; LapCompleted turns it
	/// into a score bonus.
	/// </summary>
	private int bonusCount, planeCount = 0, vCount = 0;
	public int score;
	private float maxSpawnValue;
	private float minSpawnValue;
	private int serverPlanes;
	private bool destinationSet = false;
	/// <summary>
	/// Alternates landings between runways: after lane A, the next normal plane goes to lane B, and
	/// the other way round.
	/// </summary>
	private bool laneALastUsed = false;
	
	/// <summary>
	/// Planes waiting to take off, split by the runway nearer to them when the take-off button was
	/// pressed; TakeOff drains them from the front.
	/// </summary>
	private readonly List<Airplane> laneATakeOffPlanes = new List<Airplane>();
	private readonly List<Airplane> laneBTakeOffPlanes = new List<Airplane>();
	private bool freeing;
	
	/// <summary>
	/// Counts down in Update; once it reaches zero the next normal spawn becomes a helicopter, and
	/// LandPlane then sets it again.
	/// </summary>
	private float _minHelicopterTimer = 60f;
	
	/// <summary>
	/// Spawned planes wait here before landing; LandPlane adds one and takes the front one in the
	/// same call.
	/// </summary>
	private readonly List<Airplane> noLandedPlanes = new List<Airplane>();
	/// <summary>
	/// Game length at the last wrong answer, or at the first correct one while it is still zero;
	/// secondsWithoutMistakes is measured from it.
	/// </summary>
	private int lastError = 0;
	/// <summary>
	/// Keeps two service (fault) landings from happening in a row.
	/// </summary>
	private bool lastWasService = false;

	void Awake () {		
		instance = this;		
	}
		
	void Start () {
		freeing = true;
		nodesTotarget = new List<Vector3>();
		landedPlanes = new List<Airplane>();
		destinationSet = false;
		gameOver = false;
		isWinter = false;
		isNight = false;
		serverPlanes = 0;
		// Assigning through the property also starts an action-bar reset, so actionBar must be
		// assigned before Start runs.
		planeSet = false;
		laneAFree = true;
		laneBFree = true;
		selecting = false;
		
		// The first plane arrives two seconds after start; later intervals come from GetNextSpawn.
		spawnTimer = 2f;
		bonusCount = 0;
		planeCount = 0;
		landedCount = 0;
		vCount = 0;
		seasonTimer = 270;
		laneALastUsed = false;
		lastWasService = false;
		secondsWithoutMistakes = 0;
		
		
		Stats.maxAircraftLanded = NodeStateCounter.busy;
		
		cronometer.OnLapComplete += LapCompleted;
		weather.OnStationChange += StationChange;
		
		started = false;		
		// Starting credit is half of maxCredit using integer division, so 100 gives 50 and 99
		// gives 49.
		credit = maxCredit/2;		
		// The loop starts last, once every field it reads has been reset.
		StartCoroutine(GameLoop());
	}
	
	//Draw Nodes connetions and Trace lines
	void OnDrawGizmos(){
		
		Gizmos.color = Color.blue;
		
		if(pGraph != null) {
			foreach (Transform child in pGraph) {
				
				Node node = child.GetComponent<Node>();
				
				foreach(var next in node.next){
					Gizmos.DrawLine(child.position, next.transform.position);
				}
				
				foreach(var previous in node.previous){
					Gizmos.DrawLine(child.position, previous.transform.position);
				}
			}
		}
		
		Gizmos.color = Color.red;
		
		if ( vGraph != null ) {
			foreach (Transform child in vGraph) {

				Node node = child.GetComponent<Node> ();

				foreach (var next in node.next) {
					Gizmos.DrawLine (child.position, next.transform.position);
				}

				foreach (var previous in node.previous) {
					Gizmos.DrawLine (child.position, previous.transform.position);
				}
			}
		}
		
		if(nodesTotarget != null){
			Gizmos.color = Color.red;
			// Joins each point to the next, so N points draw N-1 segments, and an empty or
			// single-point list draws nothing.
			for(int i = 0; i < nodesTotarget.Count - 1; i++){
				Gizmos.DrawLine(nodesTotarget[i], nodesTotarget[i + 1]);
			}
		}
	}

	void Update () {
		// After game over the timers freeze, which also stops spawning and phase changes in
		// GameLoop.
		if(gameOver) return;
		
		Stats.score = score;
			
		seasonTimer -= Time.deltaTime;
		spawnTimer -= Time.deltaTime;
		
		if(_minHelicopterTimer > 0f) {
			_minHelicopterTimer -= Time.deltaTime;
		}
	}
	
	IEnumerator GameLoop() {
		// Each pass ends by yielding one frame, so the loop checks its timers once per frame until
		// gameOver becomes true.
		while(!gameOver) {
			// Example: with a game length of 120 and the last error at 90, the streak is 30.
			secondsWithoutMistakes = Stats.gameLength - lastError;
			
			if(seasonTimer > 0f) {
				// Planes spawn only while every snow truck reports its lane free; otherwise the
				// loop queues take-offs.
				if(IsLanesAvalible()) {
					if(spawnTimer <= 0f) {
						yield return StartCoroutine(PlaneSpawning());
					} else {
						// Runs when no spawn is due, so pending take-offs are started on the
						// frames between spawns.
						yield return StartCoroutine(PlaneTakingOff());
					}
				} else if(spawnTimer <= 0f) {
					// A spawn that falls due while a lane is blocked is dropped, and a fresh
					// interval is drawn instead.
					spawnTimer = GetNextSpawn();
				}
			} else {
				// A winter or night phase is ending, so the airport goes back to the normal
				// 270-second phase.
				if (isWinter || isNight)
				{
					if(onWeaterNormalize != null) onWeaterNormalize(isWinter, isNight);
					
					if (isWinter)
					{
						storm.StopSnowing();
						// The storm is stopped five seconds before the station switches back to
						// summer; seasonTimer keeps falling meanwhile but is reset just below.
						yield return new WaitForSeconds(5);
						weather.ChangeStation(Weather.Station.Summer);
						isWinter = false;
						freeing = true;
					}
					if (isNight)
					{
						isNight = false;
					}
					
					seasonTimer = 270;
				}
				else
				{
					// Winter comes with a 70% chance. Night is forced when there is no winter and
					// has a 50% chance during winter, so every special phase has at least one of
					// the two.
					isWinter = UnityEngine.Random.value > 0.3f;
					isNight = !isWinter || UnityEngine.Random.value > 0.5f;
					if (isWinter)
					{
						storm.StartSnowing();
						// Waits one frame between starting the snow and switching the station to
						// winter.
						yield return 0;
						weather.ChangeStation(Weather.Station.Winter);
					}
					freeing = false;
					seasonTimer = 60;
				}
				
				// Listeners hear both flags after each phase switch, both when the phase ends and
				// when it begins.
				if (OnEnvironmentChanged != null) OnEnvironmentChanged(isWinter, isNight);
			}

			yield return 0;
		}
		this.GameOver();
	}
	
	public void GameOver(){
		actionBar.ResetAll();
		
		AudioManager.instance.OnGameOver();
		GetComponent<AudioSource>().clip = gameOverSound;
		GetComponent<AudioSource>().Play();
		
		// Setting the time scale to zero freezes Update's timers and every scaled-time wait.
		Time.timeScale = 0f;
		isPlaying = false;
		
		Timer timer = Timer.Create(GAME_OVER_TIMER);
		timer.onTimeUp += OnMenuTimer;
	}
	
	private void OnMenuTimer(Timer menuTimer)
	{
		AudioManager.instance.OnMenuEnter();
		finishedGame = true;
		
		// Raised by the timer from GameOver; it marks the game finished and loads the menu scene
		// asynchronously.
		Application.LoadLevelAsync("MenuLoader");
	}

	void LapCompleted()
	{
		// Larger streaks are checked first, so 18 or more pending planes earn 100 and 10 to 17
		// earn 10; either way the count restarts at zero.
		if (bonusCount >= 18)
		{
			score += 100;
			bonusCount = 0;
			GetComponent<AudioSource>().PlayOneShot(objectiveSound);
		}
		else if (bonusCount >= 10)
		{
			score += 10;
			bonusCount = 0;
			GetComponent<AudioSource>().PlayOneShot(objectiveSound);
		}
	}
	
	/// <summary>
	/// On the switch to winter every snow truck restarts, which can block lanes until
	/// IsLanesAvalible sees them all free again.
	/// </summary>
	void StationChange(Weather.Station station) {
		if(station == Weather.Station.Winter) {
			foreach(var snowTrick in snowTucks) {
				snowTrick.Restart();
			}
		}	
	}
	
	IEnumerator PlaneSpawning() {
		yield return 0;
		
		// Spawns only while waitingList is at most 5; otherwise spawnTimer is left as it is and
		// the spawn is tried again on a later frame.
		if(waitingList <= 5)
		{
			spawnTimer = GetNextSpawn();
			waitingList++;
			planeCount++;
			bonusCount++;
			// At 10 or more pending planes the cronometer runs a 30-second lap for the streak
			// bonus; below that it is reset.
			if (bonusCount >= 10)
			cronometer.StartTimer(30);
			else
			cronometer.ResetTimer();
			// Landing runs on its own so the game loop is not held up while the plane lands.
			StartCoroutine(LandPlane());
			Game.instance.waitingList--;
		}
	}
	
	public bool IsLanesAvalible() {
		// Enumerable.All returns true for an empty array, so with no snow trucks assigned the
		// lanes always count as free.
		return snowTucks.All(st => st.IsLaneFree);
	}
	
	IEnumerator PlaneTakingOff() {
		// Starts one coroutine per runway and does not wait for either to finish.
		if(!IsLanesAvalible())  {
			yield break;
		}
		
		StartCoroutine(TakeOff(true));
		StartCoroutine(TakeOff(false));
	}
	
	IEnumerator TakeOff(bool inLaneA)
	{
		if(inLaneA) {
			// Waits frame by frame until the runway is free, no other take-off holds it and the
			// snow trucks have cleared, then launches the queued planes one after another and
			// keeps the runway marked busy during each launch.
			if(laneATakeOffPlanes.Count > 0) {
				while(!laneAFree || aBusy || !IsLanesAvalible() ) yield return 0;
				
				while(laneATakeOffPlanes.Count > 0) {
					var xPlane = laneATakeOffPlanes[0];
					laneATakeOffPlanes.RemoveAt(0);
					
					laneAFree = false;
					aBusy = true;
					yield return StartCoroutine(xPlane.TakeOffPlane(true));
					laneAFree = true;
					aBusy = false;
				}
			}
			
		} else {
			// Mirrors the lane A branch for lane B, with its own queue and flags.
			if(laneBTakeOffPlanes.Count > 0) {
				while(!laneBFree || bBusy || !IsLanesAvalible() ) yield return 0;
				
				while(laneBTakeOffPlanes.Count > 0) {
					var xPlane = laneBTakeOffPlanes[0];
					laneBTakeOffPlanes.RemoveAt(0);
					
					laneBFree = false;
					bBusy = true;
					yield return StartCoroutine(xPlane.TakeOffPlane(false));
					laneBFree = true;
					bBusy = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Picks the next spawn interval from the tier for the level and game length. Example: on easy
	/// with a game length under firstDificultyUp, the result falls between 30 and 40. Past
	/// nextDificultyUp neither tier branch runs, so the min and max fields keep the range set by
	/// the previous call.
	/// </summary>
	public float GetNextSpawn()
	{
		if(gameLevel == Level.easy) {
			if(Stats.gameLength < firstDificultyUp) {
				minSpawnValue = easyL;
				maxSpawnValue = easyH;
			} else if(Stats.gameLength < nextDificultyUp) {
				minSpawnValue = mediumL;
				maxSpawnValue = mediumH;
			}
			
			minSpawnValue -= minSpawnValue * ((int)gameLevel / 2);
			maxSpawnValue -= maxSpawnValue * ((int)gameLevel / 2);
		} else if(gameLevel == Level.medium) {
			if(Stats.gameLength < firstDificultyUp) {
				minSpawnValue = mediumL;
				maxSpawnValue = mediumH;
			} else if(Stats.gameLength < nextDificultyUp) {
				minSpawnValue = hightL;
				maxSpawnValue = highH;
			}
			
			minSpawnValue -= minSpawnValue * ((int)gameLevel / 2);
			maxSpawnValue -= maxSpawnValue * ((int)gameLevel / 2);
		} else {
			// The hard level always uses the high tier, whatever the game length.
			minSpawnValue = hightL;
			maxSpawnValue = highH;
		}
		
		return UnityEngine.Random.Range(minSpawnValue, maxSpawnValue);
	}
	
	public IEnumerator PlaneServed(Airplane planeServed) {
		// One point per plane sent off, with extra points at milestones further down.
		score += 1;
		planeCount--;
		// Serving a plane shortens the streak; when it falls below 10 the lap timer is reset and
		// no streak bonus is earned.
		bonusCount--;
		
		if (bonusCount < 10)
			cronometer.ResetTimer();
		
		serverPlanes++;
		Stats.aircraftSentOff = serverPlanes;
		
		// Milestones are checked from the largest, so the 100th plane earns 100 and not also 50.
		// Example: the 50th earns 50 plus the base point, 51 in all.
		if (serverPlanes % 100 == 0)
		{
			GetComponent<AudioSource>().PlayOneShot(objectiveSound);
			score += 100;
		}
		else if (serverPlanes % 50 == 0)
		{
			GetComponent<AudioSource>().PlayOneShot(objectiveSound);
			score += 50;
		}
		else if (serverPlanes % 10 == 0)
		{
			GetComponent<AudioSource>().PlayOneShot(objectiveSound);
			score += 10;
		}
		
		if(onPlaneServed != null) onPlaneServed(planeServed);
		
		// Listeners are told before the plane leaves landedPlanes, so they can still find it
		// there.
		landedPlanes.Remove(planeServed);
		
		yield return null;
	}

	IEnumerator LandPlane() {
		if(!IsLanesAvalible()) {
			yield break;
		}
		
		Airplane xPlane;
		
		// A normal spawn runs unless the A380 logic asks for one; in that case the A380 lands only
		// when lane A is free and no A380 landing has already begun.
		if(!a380Logic.IsA380Needed) {
			var emergyLand = false;
			var randomPlaneTypes = new string[] { "A", "B", "C", "D", "E" };
			var planeType = randomPlaneTypes[UnityEngine.Random.Range(0, randomPlaneTypes.Length)];
			// Once the helicopter timer has run out, the randomly chosen type is replaced by a
			// helicopter.
			if(_minHelicopterTimer <= 0f) {
				planeType = "H";
			}
			
			var aPlane = Instantiate(GetResourceByName("Plane" + planeType), spawm.position, Quaternion.identity) as GameObject;
			var airplane = aPlane.GetExistingComponent<Airplane>();
			airplane.planeType = planeType;
			
			// A service landing happens only on every 8th landing (8, 16, …) with a 40% chance,
			// never twice in a row and never for a helicopter.
			if(landedCount != 0 && landedCount % 8 == 0 && UnityEngine.Random.value < 0.4f && !lastWasService && !airplane.IsHelicopter) {
				airplane.actionList = GenerateQueue(true);
				airplane.serviced = true;
				emergyLand = true;
				lastWasService = true;
			} else {
				airplane.actionList = GenerateQueue(false, airplane.IsHelicopter);
				lastWasService = false;
			}
			
			if(airplane.IsHelicopter) {
				// The next helicopter is kept back for six times service time by action count,
				// plus 120 seconds. Example: a service time of 2 with 8 actions gives 96 + 120 =
				// 216 seconds.
				_minHelicopterTimer = Mathf.Abs(airplane.serviceTime * airplane.actionList.Count * 6) + 2 * 60; // 2 Minutes between Helicopters
			}

			noLandedPlanes.Add(airplane);
			
			if(noLandedPlanes.Count > 0) {
				xPlane = noLandedPlanes[0];
				noLandedPlanes.RemoveAt(0);
				
				if(airplane.IsHelicopter) {
					yield return StartCoroutine(xPlane.LandPlane(false));
				} else if(laneALastUsed && !emergyLand || a380Logic.IsA380Needed) {
					laneALastUsed = false;
					laneBFree = false;
					yield return StartCoroutine(xPlane.LandPlane(false));
					laneBFree = true;
				} else if(!laneALastUsed) {
					laneALastUsed = true;
					laneAFree = false;
					yield return StartCoroutine(xPlane.LandPlane(true));
					laneAFree = true;
				} else if(laneALastUsed && emergyLand) {
					Destroy(xPlane.gameObject);
					yield break;
				}
				
				// Reached only after the landing coroutine finishes, so landedCount and Stats rise
				// once the plane is down.
				landedPlanes.Add(xPlane);
				landedCount += 1;
				
				Stats.aircraftLanded = landedCount;
			}
		} else if(laneAFree && !a380Logic.IsA380LandingStarted) {
			a380Logic.StartLanding();
			
			var aPlane = Instantiate(GetResourceByName("PlaneA380"), spawm.position, Quaternion.identity) as GameObject;
			var airplane = aPlane.GetComponent<Airplane>();
			airplane.planeType = "A380";
			airplane.actionList = GenerateQueue(false);
			
			laneALastUsed = true;
			laneAFree = false;
			yield return StartCoroutine(airplane.LandPlane(true));
			laneAFree = true;
			
			landedPlanes.Add(airplane);
			
			// Told only after the A380 has landed and joined landedPlanes.
			a380Logic.A380Landing();
			
			landedCount += 1;
			Stats.aircraftLanded = landedCount;
		}
	}
	
	public void NeedToPlaneLand() {
		// Forces the next pass of GameLoop to spawn as soon as the lanes are free.
		spawnTimer = 0f;
	}
		
	/// <summary>
	/// Shows the selected plane's next step. In the waiting states Atention, Ready and
	/// ServiceAtention the bar shows the second queued action and not the first, and it swaps in
	/// DeIce when two actions remain in winter and the plane is not yet de-iced. An empty queue
	/// resets the bar.
	/// </summary>
	void UpdateActionBar () {
		if (planeSet)
		if(plane != null)
		{
			if(plane.actionList.Count > 0) {
				if(plane.currentAction == ActionBar.actions.Atention ||
					plane.currentAction == ActionBar.actions.Ready ||
					plane.currentAction == ActionBar.actions.ServiceAtention) {
					
					if(plane.actionList.Count == 2 && isWinter && !plane.deIced) {
						StartCoroutine(actionBar.Refresh(ActionBar.actions.DeIce));
					} else {
						StartCoroutine(actionBar.Refresh(plane.actionList.ElementAt(1)));
					}
				} else {
					StartCoroutine(actionBar.Refresh(plane.actionList.ElementAt(0)));
				}
				
			} else {
				StartCoroutine(actionBar.ResetAll());
			}
		}
	}
	
	/// <summary>
	/// A looping clip replaces the source clip and plays it; otherwise the clip plays once without
	/// stopping what is already playing.
	/// </summary>
	void playSound(AudioClip soundClip, bool loop){
		if(soundClip != null){
			GetComponent<AudioSource>().clip = soundClip;
			if(loop){
				GetComponent<AudioSource>().loop = loop;
				GetComponent<AudioSource>().Play();	
			} else {
				GetComponent<AudioSource>().PlayOneShot(soundClip);
			}
		}
	}
	
	void stopSound(){
		GetComponent<AudioSource>().Stop();
	}

	public void setNode(Node tapNode) {
		// Accepts the tap only during park selection, for a landed and idle selected plane with a
		// current node, and only onto a node that is neither busy nor already claimed.
		if (!destinationSet && planeSet && !gameOver && plane.landed && plane.inNode != string.Empty && !tapNode.busy && !plane.moving && !tapNode.waiting && selecting){
			// All target markers are turned off once a node is chosen, ending the selection that
			// parkButtonPress started.
			for (int i = 0; i < Node.allTargetNodes.Length; i++)
                Node.allTargetNodes[i].DisableTarget(false);
			
			selecting = false;
			// Claims the node right away, so a second tap cannot send another plane there while
			// this one is moving.
			tapNode.waiting = true;
			playSound(clickSound, false);
			StartCoroutine(plane.PlaneToParkNode(tapNode));
		}
	}
	
	public void selectPlane (Airplane tapPlane)
	{
		if(gameOver) return;
		
		// The previous plane gets its icon back and the pending destination is cleared, unless it
		// is parking or busy.
		if (plane != null)
		if (planeSet)
		if (plane.currentAction != ActionBar.actions.Park && !plane.busy)
		{
			plane.ShowIcon();
			destinationSet = false;
			destination = null;
		}
	
		// Only a landed, still and idle plane can be selected, and not while a park target is
		// being chosen.
		if (tapPlane.landed && !selecting && !tapPlane.moving && !tapPlane.busy)
		{
			plane = tapPlane;
			plane.hideAllIcons();
			playSound(clickSound, false);
			if (tapPlane != null)
			{
				switch (tapPlane.currentAction)
				{
					// A plane whose next step is parking goes straight into choosing a park
					// target.
					case ActionBar.actions.Park: parkButtonPress(); break;
				}
			}
			planeSet = true;
		} else {
			// Taps on a plane that cannot be selected clear the selection, except during park
			// selection, which keeps the current plane.
			if(!selecting){
				plane = null;
				planeSet = false;
				destinationSet = false;
				destination = null;
			}
		}
	}
	
	/// <summary>
	/// Spawns the vehicle for the action at the startPos object, drives it to the plane's vehicle
	/// node and back out to endPoint, then destroys it. vCount gives each vehicle a unique name.
	/// </summary>
	IEnumerator DispatchVehicle(string startPos, string destination, string endPoint, Airplane vPlane, ActionBar.actions planeAction) {
		GameObject aVehicle = null;
		
		bool isCargoTrain = false;
		var origin = GameObject.Find(startPos).transform.position;
		
		switch (planeAction)
		{
		case ActionBar.actions.Bus:  	aVehicle = Instantiate(GetResourceByName("Bus"), Vector3.zero, Quaternion.identity) as GameObject; break;  
		case ActionBar.actions.Bags: 	aVehicle = Instantiate(GetResourceByName("CargoD"), Vector3.zero, Quaternion.identity) as GameObject; isCargoTrain = true; break; 
		case ActionBar.actions.Package:	aVehicle = Instantiate(GetResourceByName("CargoA"), Vector3.zero, Quaternion.identity) as GameObject; isCargoTrain = true; break; 
		case ActionBar.actions.Meal:  	aVehicle = Instantiate(GetResourceByName("FoodTruck"), Vector3.zero, Quaternion.identity) as GameObject; break;  
		case ActionBar.actions.Gas: 	aVehicle = Instantiate(GetResourceByName("GasTruck"), Vector3.zero, Quaternion.identity) as GameObject; break; 
		case ActionBar.actions.DeIce: 	aVehicle = Instantiate(GetResourceByName("DeIcer"), Vector3.zero, Quaternion.identity) as GameObject; break; 
		}
		
		vCount++;
		
		// A de-icer stays at the plane until the progress icon finishes, then marks the plane
		// de-iced, no longer busy and ready.
		if(planeAction == ActionBar.actions.DeIce)
		{
			var aVehicleComponent = aVehicle.GetComponent<Vehicle>();
			
			aVehicle.transform.position = origin;
			aVehicleComponent.toPlane = vPlane;
			aVehicle.name = vCount.ToString();
			
			yield return StartCoroutine(aVehicleComponent.MoveV(startPos, destination, false, false));
			
			var deicer = aVehicle.GetComponent<Deicer>();
			deicer.CleanTarget(vPlane.transform);
			
			aVehicleComponent.PlayIddleSound();
			yield return StartCoroutine(vPlane.ShowProgressIcon());
			aVehicleComponent.StopSound();
			deicer.StopCleaning();
			
			vPlane.deIced = true;
			vPlane.busy = false;
			vPlane.ShowIcon(vPlane.readyIcon);
			
			yield return StartCoroutine(aVehicleComponent.MoveV(destination, endPoint, false, true));
		}
		else if(isCargoTrain)
		{
			// A cargo train places every child at the origin, drives only the Head child, and
			// shows empty wagons going in and full wagons coming out.
			foreach(Transform child in aVehicle.transform)
			{
				child.position = origin;
			}
			
			var bVehicle = aVehicle.transform.FindChild("Head");
			var bVehicleComponent = bVehicle.GetComponent<Vehicle>();
			bVehicleComponent.toPlane = vPlane;
			bVehicle.transform.name = vCount.ToString();
			
			foreach(Transform child in aVehicle.transform)
			{
				 if(child.name.IndexOf("Wagon") != -1)
				 {
				 	child.FindChild("ModelFull").gameObject.SetActive(false);
				 	child.FindChild("ModelEmpty").gameObject.SetActive(true);
				 }
			}
			yield return StartCoroutine(bVehicleComponent.MoveV(startPos, destination, true, false));
			
			foreach(Transform child in aVehicle.transform)
			{
				 if(child.name.IndexOf("Wagon") != -1)
				 {
				 	child.FindChild("ModelEmpty").gameObject.SetActive(false);
				 	child.FindChild("ModelFull").gameObject.SetActive(true);
				 }
			}
			
			// With the plane waiting and three actions left, the next action starts as soon as the
			// vehicle arrives and does not wait for the vehicle to drive off.
			if(vPlane.currentAction == ActionBar.actions.Atention && vPlane.actionList.Count == 3) {
				StartCoroutine(vPlane.NextAction());
			}
			
			yield return StartCoroutine(bVehicleComponent.MoveV(destination, endPoint, false, true));
		}
		else
		{
			aVehicle.transform.position = origin;
			
			var aVehicleComponent = aVehicle.GetComponent<Vehicle>();
			aVehicleComponent.toPlane = vPlane;
			aVehicle.name = vCount.ToString();
			
			yield return StartCoroutine(aVehicleComponent.MoveV(startPos, destination, true, false));
			
			if(vPlane.currentAction == ActionBar.actions.Atention && vPlane.actionList.Count == 3) {
				StartCoroutine(vPlane.NextAction());
			}
			
			yield return StartCoroutine(aVehicleComponent.MoveV(destination, endPoint, false, true));
		}
		
		// Runs after the return trip, so the vehicle stays in the scene for the whole job.
		Destroy(aVehicle);
	}
	
	/// <summary>
	/// Marks the plane busy and enters target selection; setNode finishes the park when a valid
	/// node is tapped.
	/// </summary>
	public void parkButtonPress (){		
		if (plane != null)
		{
			plane.busy = true;
			selecting = true;
			
			for (int i = 0; i < Node.allTargetNodes.Length; i++)
                Node.allTargetNodes[i].EnableTarget(plane);
		}
	}
	
	/// <summary>
	/// A wrong answer releases the plane and restarts the no-mistake streak from the current game
	/// length.
	/// </summary>
	void ErrorPress() {
		plane.busy = false;
		lastError = Stats.gameLength;
	}
	
	void CorrectPress() {
		// Only starts the streak clock the first time; later correct answers leave it running.
		if(lastError == 0) {
			lastError = Stats.gameLength;
		}
	}
	
	void Served() {
		if(onServed != null) onServed();
	}
	
	/// <summary>
	/// The plain button overloads advance the plane's queue, send the vehicle and raise onServed.
	/// onServed is raised even with no plane selected.
	/// </summary>
	public IEnumerator BusButtonPressed() {
		if (plane != null)
		{
			var actionPlane = plane;
			actionPlane.busy = true;
			playSound(clickSound, false);
			yield return StartCoroutine(actionPlane.NextAction());
			StartCoroutine(actionBar.ResetAll());
			
			string origin = GetClosetsSpawn("BusSpawn01", "BusSpawn02", actionPlane);
			
			// Each bus spawn has a matching end point: an origin name containing "01" ends at
			// BusEnd01, and any other at BusEnd02.
			string endPoint = origin.IndexOf("01") != -1 ? "BusEnd01" : "BusEnd02";
			// Vehicle nodes are named "V" followed by the plane's node name.
			string destination = "V" + actionPlane.inNode;
			
			StartCoroutine(DispatchVehicle(origin, destination, endPoint, actionPlane, ActionBar.actions.Bus));
		}
		
		Served();
		
		yield return 0; 
	}
	
	public IEnumerator BusButtonPressed(int busValue) {
		if (plane != null) {
			var actionPlane = plane;
			actionPlane.busy = true;
			
			// The chosen value has to match the plane's size; a mismatch counts as an error and
			// sends no vehicle.
			if (busValue == plane.size) {
				actionBar.SetBusMenuState(false);
				CorrectPress();
				playSound(clickSound, false);
				yield return StartCoroutine(actionPlane.NextAction());
				StartCoroutine(actionBar.ResetAll());
				
				string origin = GetClosetsSpawn("BusSpawn01", "BusSpawn02", actionPlane);
				
				string endPoint = origin.IndexOf("01") != -1 ? "BusEnd01" : "BusEnd02";
				string destination = "V" + actionPlane.inNode;
				
				StartCoroutine(DispatchVehicle(origin, destination, endPoint, actionPlane, ActionBar.actions.Bus));
				Served();
			} else {
				ErrorPress();
				StartCoroutine(actionBar.BusError());
				if(buttonsSoundEnabled){
					playSound(errorSound, false);
				}
			}
		}
		yield return 0;
	}
	
	public IEnumerator BagButtonPressed() {		
		if (plane != null)
		{
			var actionPlane = plane;
			actionPlane.busy = true;
			playSound(clickSound, false);
			yield return StartCoroutine(actionPlane.NextAction());
			StartCoroutine(actionBar.ResetAll());
			
			string origin = "LuggageSpawn";
			string endPoint = "LuggageEnd";
			
			string destination = "V" + actionPlane.inNode;
			
			StartCoroutine(DispatchVehicle(origin, destination, endPoint, actionPlane, ActionBar.actions.Bags));
		}
		
		Served();
			
		yield return 0; 
	}
	
	public IEnumerator BoxButtonPressed(int bagLevel) {
		if (plane != null) {
			var actionPlane = plane;
			actionPlane.busy = true;
			
			if (bagLevel == plane.size) {
				actionBar.SetCargoMenuState(false);
				CorrectPress();
				playSound(clickSound, false);
				yield return StartCoroutine(actionPlane.NextAction());
				StartCoroutine(actionBar.ResetAll());
				
				string origin = "LuggageSpawn";
				string endPoint = "LuggageEnd";
				
				string destination = "V" + actionPlane.inNode;
				
				StartCoroutine(DispatchVehicle(origin, destination, endPoint, actionPlane, ActionBar.actions.Package));
				Served();
			} else {
				ErrorPress();
				StartCoroutine(actionBar.BoxError());
				if(buttonsSoundEnabled){
					playSound(errorSound, false);
				}
			}
		}
		yield return 0;
	}
	
	public IEnumerator BoxButtonPressed() {		
		if (plane != null)
		{
			var actionPlane = plane;
			actionPlane.busy = true;
			playSound(clickSound, false);
			yield return StartCoroutine(actionPlane.NextAction());
			StartCoroutine(actionBar.ResetAll());
			
			string origin = "CargoSpawn";
			string endPoint = "CargoEnd";
			
			string destination = "V" + actionPlane.inNode;
			
			StartCoroutine(DispatchVehicle(origin, destination, endPoint, actionPlane, ActionBar.actions.Package));
		}
		
		Served();
		
		yield return 0; 
	}
	
	public IEnumerator GasButtonPressed() {		
		if (plane != null)
		{
			var actionPlane = plane;
			actionPlane.busy = true;
			playSound(clickSound, false);
			yield return StartCoroutine(actionPlane.NextAction());
			StartCoroutine(actionBar.ResetAll());
			
			string origin = "ServiceSpawn";
			string endPoint = "ServiceEnd";
			
			string destination = "V" + actionPlane.inNode;
			
			StartCoroutine(DispatchVehicle(origin, destination, endPoint, actionPlane, ActionBar.actions.Gas));
		}
		
		Served();
			
		yield return 0; 
	}
	
	public IEnumerator GasButtonPressed(int gasLevel) {
		if (plane != null) {
			var actionPlane = plane;
			actionPlane.busy = true;
			
			if (gasLevel == plane.size) {
				CorrectPress();
				playSound(clickSound, false);
				actionBar.SetGasMenuState(false);
				yield return StartCoroutine(actionPlane.NextAction());
				StartCoroutine(actionBar.ResetAll());
				
				string origin = "ServiceSpawn";
				string endPoint = "ServiceEnd";
				string destination = "V" + actionPlane.inNode;
				
				StartCoroutine(DispatchVehicle(origin, destination, endPoint, actionPlane, ActionBar.actions.Gas));
				Served();
			} else {
				ErrorPress();
				StartCoroutine(actionBar.GasError());
				playSound(errorSound, false);
			}
		}
		yield return 0;
	}
	
	public IEnumerator DeIceButtonPressed() {
		if (plane != null) {
			var actionPlane = plane; 
			actionPlane.busy = true;
			playSound(clickSound, false);
			StartCoroutine(actionBar.ResetAll());
			Stats.aircraftDeiced++;	
			
			var origin = "ServiceSpawn";
			var endPoint = "ServiceEnd";
			var destination = "V" + actionPlane.inNode;
			
			StartCoroutine(DispatchVehicle(origin, destination, endPoint, actionPlane, ActionBar.actions.DeIce));
		} 
		
		Served();
		yield return 0;
	}

	public IEnumerator ServiceButtonPressed ()
	{
		if (plane != null)
		{
			var actionPlane = plane;
			actionPlane.busy = true;
			playSound(clickSound, false);
			
			// A service started within two seconds of the plane's timestamp earns 20. FloorToInt
			// makes the cut-off under three seconds: 2.9 seconds passes, 3.0 does not.
			if(Mathf.FloorToInt(Time.time - actionPlane.timeStamp) <= 2) {
				score += 20;
				GetComponent<AudioSource>().PlayOneShot(objectiveSound);
			}
			Stats.aircraftServiced++;
			
			// The event gets the selected plane before the service coroutine starts.
			if(onService != null) onService(plane);
			
			yield return StartCoroutine(actionPlane.PlaneToService());
		}	
		
		Served();
		yield return 0; 
	}
	
	public IEnumerator MealButtonPressed() {
		if (plane != null)
		{
			var actionPlane = plane;
			actionPlane.busy = true;
			playSound(clickSound, false);
			yield return StartCoroutine(actionPlane.NextAction());
			StartCoroutine(actionBar.ResetAll());

			string origin = "FoodSpawn";
			string endPoint = "FoodEnd";
			string destination = "V" + actionPlane.inNode;
			
			StartCoroutine(DispatchVehicle(origin, destination, endPoint, actionPlane, ActionBar.actions.Meal));
		}
		
		Served();
			
		yield return 0; 
	}
	
	public IEnumerator MealButtonPressed(int mealLevel) {
		if (plane != null) {
			var actionPlane = plane;
			actionPlane.busy = true;
			
			if (mealLevel == plane.size) {
				actionBar.SetMealMenuState(false);
				CorrectPress();
				playSound(clickSound, false);
				yield return StartCoroutine(actionPlane.NextAction());
				StartCoroutine(actionBar.ResetAll());

				string origin = "FoodSpawn";
				string endPoint = "FoodEnd";
				string destination = "V" + actionPlane.inNode;
				
				StartCoroutine(DispatchVehicle(origin, destination, endPoint, actionPlane, ActionBar.actions.Meal));
				Served();
			} else {
				ErrorPress();
				StartCoroutine(actionBar.MealError());
				playSound(errorSound, false);
			}
		}
		yield return 0;
	}
	
	public IEnumerator takeOffButtonPressed() {
		if (plane != null) {
			var actionPlane = plane;
			actionPlane.busy = true;
			playSound(clickSound, false);
			StartCoroutine(actionBar.ResetAll());
			
			// Queues the plane for whichever runway reference node is nearer. A tie goes to lane
			// B, and TakeOff launches it later.
			Vector3 laneAPos = GameObject.Find("Nodes/30").transform.position;
			Vector3 laneBPos = GameObject.Find("Nodes/390").transform.position;
			float laneADistance = Vector3.Distance(actionPlane.transform.position, laneAPos);
			float laneBDistance = Vector3.Distance(actionPlane.transform.position, laneBPos);
			
			if(laneADistance < laneBDistance) {
				laneATakeOffPlanes.Add(actionPlane);
			} else {
				laneBTakeOffPlanes.Add(actionPlane);
			}
		}
		Served();
		
		yield return 0; 
	}
	
	/// <summary>
	/// Returns the name of the nearer of the two scene objects; a tie returns b.
	/// </summary>
	string GetClosetsSpawn(string a, string b, Airplane actionPlane)
	{
		var spawnA = GameObject.Find(a).transform;
		var spawnB = GameObject.Find(b).transform;
		
		float distanceA = Vector3.Distance(actionPlane.transform.position, spawnA.position);
		float distanceB = Vector3.Distance(actionPlane.transform.position, spawnB.position);
		
		return distanceA < distanceB ? spawnA.name : spawnB.name;
	}
	
	/// <summary>
	/// Builds the plane's action queue: a fixed opening, then at least one random service, each
	/// preceded by Atention. Example: a normal plane that draws Bags and Gas gets Park, Atention,
	/// Bus, Atention, Bags, Atention, Gas.
	/// </summary>
	Queue<ActionBar.actions> GenerateQueue(bool faultLanding, bool isHelicopter = false)
	{
		ActionBar.actions[] basicActions;
		
		var anyPicked = false;
		
		if(isHelicopter) {
			basicActions = new ActionBar.actions[] {
				ActionBar.actions.Atention,
				ActionBar.actions.Bus
			};
		} else if(faultLanding) {
			basicActions = new ActionBar.actions[] {
				ActionBar.actions.ServiceAtention,
				ActionBar.actions.Service,
				ActionBar.actions.Park,
				ActionBar.actions.Atention,
				ActionBar.actions.Bus
			};
		} else {
			basicActions = new ActionBar.actions[] {
				ActionBar.actions.Park,
				ActionBar.actions.Atention,
				ActionBar.actions.Bus
			};
		}
		
		var randomActions = new ActionBar.actions[] { 
			ActionBar.actions.Bags,
			ActionBar.actions.Package,
			ActionBar.actions.Meal,
			ActionBar.actions.Gas
		};
		
		var queue = new Queue<ActionBar.actions>();
		
		for(var i = 0; i < basicActions.Length; i++) {
			queue.Enqueue(basicActions[i]);
		}
		
		// Each pass gives each random action a 40% chance and ends once a pass picks at least one,
		// so no action appears twice.
		while(!anyPicked) {
			for(var i = 0; i < randomActions.Length; i++) {
				if(UnityEngine.Random.value < 0.4) {
					queue.Enqueue(ActionBar.actions.Atention);
					queue.Enqueue(randomActions[i]);
					anyPicked = true;
				}
			}
		}
		
		// Helicopters get a closing Atention, Bus, Ready and TakeOff after their services.
		if(isHelicopter) {
			var endActions = new ActionBar.actions[] {
				ActionBar.actions.Atention,
				ActionBar.actions.Bus,
				ActionBar.actions.Ready,
				ActionBar.actions.TakeOff
			};
			
			for(var i = 0; i < endActions.Length; i++) {
				queue.Enqueue(endActions[i]);
			}
		}
		
		return queue;
	}
	
	/// <summary>
	/// Loads a prefab from the Mobile folder on iOS or Android and from the Desktop folder
	/// elsewhere. deviceSuffix goes between the folder and the name, so on Android "Bus" loads
	/// Mobile/, then deviceSuffix, then Bus.
	/// </summary>
	UnityEngine.Object GetResourceByName(string resourceName)
	{
		string resourcePath = string.Empty;
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			resourcePath = string.Format("{0}/{1}{2}", MOBILE_RESOURCES_FOLDER, deviceSuffix, resourceName);
		}
		else
		{
			resourcePath = string.Format("{0}/{1}{2}", DESKTOP_RESOURCES_FOLDER, deviceSuffix, resourceName);
		}
		
		return Resources.Load(resourcePath);
	}
}
