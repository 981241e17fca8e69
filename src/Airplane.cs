/*
 * Moves one aircraft or helicopter from landing, through taxiing to service and park nodes and a
 * queue of ground actions, to takeoff. Each phase coroutine first reserves a chain of nodes with
 * getPathFor. moveToPath then turns them into curve segments, and DrawPath steps through those
 * frame by frame, releasing nodes as it passes them. Update derives currentAction from the head of
 * actionList and recomputes freeRoute from a forward raycast and from the distance to landed
 * planes; DrawPath stalls while freeRoute is false. nodesInPath and inNode are shared between the
 * coroutines, so a path must be reserved before moveToPath runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Airplane : MonoBehaviour {
	/// <summary>
	/// Static, so every airplane shares it; each Start writes the same two corners again.
	/// </summary>
	public static Vector3[] boundaries = new Vector3[2];

	/// <summary>
	/// Static count shared by all planes; LandPlane increments it on each landing and nothing in
	/// this class lowers it.
	/// </summary>
	public static int parkedCount;
	/// <summary>
	/// Besides the blink interval, this value is also reused as a 0.2 distance threshold in Update
	/// and as a control-point offset in moveToPath.
	/// </summary>
	private const float GAME_OVER_EFFECT_TIMER = 0.2f;
	/// <summary>
	/// The head of the queue is the current action; NextAction removes entries, and Update leaves
	/// currentAction unchanged while this is null.
	/// </summary>
	public Queue<ActionBar.actions> actionList;
	public Transform activeIcon;
	public AudioClip atentionSound;
	public bool busy;
    public float centralLength;
	public AudioClip completedSound;
	public ActionBar.actions currentAction;
	public bool deIced;
	/// <summary>
	/// Reset to true at the start of each frame in Update and cleared by any blocking check; while
	/// false, DrawPath waits in half-second steps without advancing.
	/// </summary>
	private bool freeRoute;
	public string inNode;
	public bool landed;
	private Vector3 landingPos;
	public AudioClip landSound;
	public GameObject model;
	public bool moving;
    public bool parked;
	public string planeType;
	public Transform readyIcon;
	public bool serviced;
	public float serviceTime;
	public GameObject shadow;
	public float speed;
	public float timeStamp;
	public AudioClip takeOffSound;
	/// <summary>
	/// Hides the inherited transform property with a reference cached in Awake.
	/// </summary>
	private new Transform transform;
	private Transform parkIcon;
	private Transform atentionIcon;
	public Transform serviceIcon;
	private Transform progressIcons;
	/// <summary>
	/// Filled by getPathFor in travel order; DrawPath frees its entries one by one, and the route
	/// coroutines replace it.
	/// </summary>
	private List<Node> nodesInPath = new List<Node>();
	/// <summary>
	/// Node names returned by Dijkstra, reversed by getPathFor so that index 0 is the start node.
	/// </summary>
	private List<string> pathToTarget = new List<string>();
	/// <summary>
	/// Raised at the start of moveToPath when the plane is landed and still has queued actions.
	/// </summary>
	public static System.Action<Airplane> onParked;
	public Vector3[] scaleLimits = new Vector3[2];
	public int size = 1;
	public bool IsHelicopter { get; private set; }
	private HeliRotor _heliRotor;
	
	void Awake() {
		transform = gameObject.transform;
		_heliRotor = GetComponentInChildren<HeliRotor>();
		// A plane counts as a helicopter exactly when some child carries a HeliRotor.
		IsHelicopter = _heliRotor != null;
	}

	void Start () {
		boundaries[0] = new Vector3(-14f, .5f, 8f);
        boundaries[1] = new Vector3(14f, 5f, -8f);
        parkIcon = transform.FindChild("ParkIcon");
		atentionIcon = transform.FindChild("AttentionIcon");
		progressIcons = transform.FindChild("Progress");
		foreach (Transform child in progressIcons) {
			child.gameObject.SetActive(false);			
		}
		readyIcon = transform.FindChild("ReadyIcon");
		serviceIcon = transform.FindChild("ServiceIcon");
		activeIcon = null;
		inNode = string.Empty;
		landed = false;
		moving = false;
		busy = false;
        parked = false;
		deIced = false;
		freeRoute = true;
		serviced = false;
		GetComponent<AudioSource>().volume = AudioManager.instance.fxVolume;
		// Scales the service time by 2 - 0.5 × level: level 0 doubles it, level 2 leaves it as
		// set, and level 4 makes it 0, so ShowProgressIcon then skips its waits.
		serviceTime *= -.5f * (int)Game.gameLevel + 2f;
		if(!model) {
			model = transform.FindChild("Model").gameObject;
		}
		if(!shadow) {
			shadow = GetComponentInChildren<Shadow>().gameObject;
		}
	}
	
	void Update () {
		if(!Game.instance.gameOver) {
			//Update current action
			if(actionList != null) {
				if(actionList.Count > 0) {
					// ElementAt(0) on a queue is its head, the next action to perform.
					currentAction = actionList.ElementAt(0);
				} else {
					currentAction = ActionBar.actions.Clear;
				}
			}
			//Check objects close to the plane
			freeRoute = true;
			RaycastHit hit;
			Vector3 direction = transform.forward;
			// Only the first object within centralLength straight ahead is inspected.
			if (Physics.Raycast(transform.position, direction, out hit, centralLength)) {
				Vehicle vehicle = hit.transform.gameObject.GetComponent<Vehicle>();
				Airplane otherPlane = hit.transform.gameObject.GetComponent<Airplane>();
				//Others planes
				if(otherPlane != null)
				{
				    bool sameVehicle = IsHelicopter && otherPlane.IsHelicopter;
				    
					// Game over when two helicopters meet, or when an airplane runs into a parked
					// airplane that has not yet been serviced.
					if(sameVehicle || (!IsHelicopter && !otherPlane.IsHelicopter && otherPlane.parked && !otherPlane.serviced)) {
						// DoDamageEffect restarts this timer each time it fires, so the model
						// keeps blinking every 0.2 seconds after game over.
						Timer warningTimer = Timer.Create(GAME_OVER_EFFECT_TIMER);
						warningTimer.onTimeUp += DoDamageEffect;
						Game.instance.gameOver = true;
						freeRoute = false;
					}

					// Any plane still moving ahead, landed or not yet landed, blocks the route.
					if(!otherPlane.landed) {
						freeRoute = false;
					}
				} else if(!IsHelicopter && vehicle != null && vehicle.moving) {
					freeRoute = false;
				}
			}
						
			if (!IsHelicopter && !landed) {
				//Check someone in the way using Vector distance
				for(int i = 0; i < Game.instance.landedPlanes.Count; i++) {
					Airplane plane = Game.instance.landedPlanes[i];
					// Here the 0.2 constant serves as a distance: a taxiing airplane stops when
					// any other landed plane lies within 0.2 units.
					if(plane != this && Vector3.Distance(transform.position, plane.transform.position) < GAME_OVER_EFFECT_TIMER) {
						freeRoute = false;
					}
				}
			}
		}
		
		// This check runs even after game over, so sound stops whenever play is not active.
		if (!Game.isPlaying) {
			stopSound();	
		}
	}
	
	void OnFingerEnd () {
		// A time scale of zero means the game is paused by the menu, so taps are ignored.
		if (Time.timeScale == 0f) {
			return;
		}
		Game.instance.selectPlane(this);
	}
	
	void OnMouseDown() {
		OnFingerEnd();
	}

	void DoDamageEffect(Timer timer) {
		// Toggles the model and shadow together based on the model's current state, giving a
		// blink.
		bool active = !model.gameObject.activeSelf;
		model.SetActive(active);
		shadow.SetActive(active);
		timer.SetTime(GAME_OVER_EFFECT_TIMER);
	}

	/// <summary>
	/// Returns the signed yaw angle in degrees from one direction to another. For example, (0,0,1)
	/// to (1,0,0) gives a dot of 0, so 90°, and a cross of (0,1,0) with y &gt; 0, so +90.
	/// </summary>
	public float getAngle(Vector3 originForward, Vector3 targetForward) {
		if(originForward == targetForward) {
			return 0;
		}
			
		float dot = Vector3.Dot(originForward, targetForward);
		float bearing = Mathf.Acos(dot) * Mathf.Rad2Deg;

		Vector3 cross = Vector3.Cross(originForward, targetForward);
		if (cross.y < 0) {
			bearing *= -1f;	
		}
		return bearing;
	}

	/// <summary>
	/// Helicopters take a fixed two-node route with no reservation. Airplanes reserve a path from
	/// their node to the lane's takeoff node. After the move the plane waits for Game.PlaneServed
	/// and is then destroyed.
	/// </summary>
	public IEnumerator TakeOffPlane(bool laneA) {
	    Node aNode = null;
	    if (IsHelicopter) {
	        nodesInPath.Clear();
	        nodesInPath.Add(GameObject.Find("Nodes/330").GetExistingComponent<Node>());
	        nodesInPath.Add(GameObject.Find("Nodes/heli_departure").GetExistingComponent<Node>());
	    }
	    else {
		    //Tab position
		    if(laneA) {
			    aNode = GameObject.Find("Nodes/50").GetComponent<Node>();
		    } else {	
			    aNode = GameObject.Find("Nodes/371").GetComponent<Node>();
		    }
		    //Calculate the path
		    yield return StartCoroutine(getPathFor(inNode, aNode.name));
		}
		
		PlaySound(takeOffSound, false);
		if(IsHelicopter) {
		    _heliRotor.StartAnim(instant: false);
		    // Movement starts only once the rotor reports full speed.
		    yield return new WaitWhile(() => !_heliRotor.IsFullRotated);
		}
		// Clearing landed puts DrawPath's lane-availability wait and Update's distance check into
		// effect for this move.
		landed = false;	//lets move our plane again
		//Move to take off position
		yield return StartCoroutine(moveToPath(nodesInPath, false));
        // DrawPath releases every node of the path except the last, so the reserved destination is
        // freed here.
        if (aNode != null) {
		    aNode.busy = false;
		}
		//Update routes available and point HUD
		yield return Game.instance.StartCoroutine(Game.instance.PlaneServed(this));
		stopSound();
		Destroy(gameObject);
	}

	/// <summary>
	/// Airplanes enter at node "0" for lane A or "621" for lane B and taxi to 71 or 381 after the
	/// landing alert finishes. Helicopters fly a fixed route from heli_spawn to 330 with the rotor
	/// already spinning.
	/// </summary>
	public IEnumerator LandPlane(bool laneA) {
		// Defers the rest by one frame.
		yield return 1;
		Node aNode = null;
		
		//Tab position
		//Need wait until a lane be free, but don't punish the player for that
		if (IsHelicopter) {
		    _heliRotor.StartAnim(instant: true);
			nodesInPath.Clear();
		    nodesInPath.Add(GameObject.Find("Nodes/heli_spawn").GetExistingComponent<Node>());
		    nodesInPath.Add(GameObject.Find("Nodes/330").GetExistingComponent<Node>());
		}
		else if(laneA) {
			inNode = "0";
			aNode = GameObject.Find("Nodes/71").GetComponent<Node>();
			yield return StartCoroutine(getPathFor(inNode, "71"));
			// Only lane A passes IsA380 to its alert; lane B passes false.
			yield return Game.instance.StartCoroutine(Game.instance.landingAlertA.ShowAlert(IsA380()));
		} else {
			inNode = "621";
			aNode = GameObject.Find("Nodes/381").GetComponent<Node>();
			yield return StartCoroutine(getPathFor(inNode, "381"));
			yield return Game.instance.StartCoroutine(Game.instance.landingAlertB.ShowAlert(false));
		}
		PlaySound(landSound, false);
		//Move to landing
		yield return StartCoroutine(moveToPath(nodesInPath, false));
        // Releases the lane's end node, which DrawPath keeps reserved as the last node of the
        // path.
        if (aNode != null) {
			aNode.busy = false;
		}
		if(IsHelicopter) {
		    _heliRotor.StopAnim();    
		}
		// Records the landing time for use elsewhere.
		timeStamp = Time.time;
		landed = true;
        parked = true;
		parkedCount++;
		//Show landed sign
		ShowIcon();
	}

	public bool IsA380() {
		return planeType == "A380";
	}

	/// <summary>
	/// Looping clips replace the source's current playback. One-shot clips use PlayOneShot, which
	/// plays on top of any current playback.
	/// </summary>
	void PlaySound(AudioClip soundClip, bool loop) {
		if(soundClip != null) {
			GetComponent<AudioSource>().clip = soundClip;
			if(loop) {
				GetComponent<AudioSource>().loop = loop;
				GetComponent<AudioSource>().Play();
			}
			else {
				GetComponent<AudioSource>().PlayOneShot(soundClip);
			}
		}
	}

	void stopSound() {
		GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// Each segment lasts its arc length divided by speed, so a 3-unit segment at speed 1.5 takes 2
	/// seconds; a speed of 0 gives every segment 2 seconds. The heading is taken from the point
	/// 0.01 further along t.
	/// </summary>
	IEnumerator DrawPath(List<PathPoint> path, List<Node> nodesInPath) {	
		int cleanPosition = 0;
		//Wait if its a landing plane and the tab position is busy
		while(!landed && !Game.instance.IsLanesAvalible()) {
			yield return 0;
		}			
		// The last PathPoint is skipped because moveToPath stores direction vectors in it rather
		// than positions.
		for (int i = 0; i < path.Count - 1; i++) {
			float t = 0.0f;		
			//The Y position must lerp from one point to the other
			float limitTime;
			if(speed != 0) {
				limitTime = Bezier_Lenght(path[i].points, path[i].control) / speed;
			} else {
				limitTime = 2f;
			}
			while (t < 1.0f) {
				if(freeRoute) {
					t += Time.deltaTime * (1.0f / limitTime);						
					Vector3 newPosition = transform.position;
					newPosition.x = QuadraticBezier(path[i].points[0].x, path[i].points[1].x, path[i].control.x, t);
					newPosition.z = QuadraticBezier(path[i].points[0].z, path[i].points[1].z, path[i].control.z, t);
					newPosition.y = Mathf.Lerp(path[i].points[0].y, path[i].points[1].y, t);
					//Mudar forward para a direcao da curva
					if(t + 0.01f < 1f) {
						Vector3 futurePosition = transform.position;
						futurePosition.x = QuadraticBezier(path[i].points[0].x, path[i].points[1].x, path[i].control.x, t + 0.01f);
						futurePosition.z = QuadraticBezier(path[i].points[0].z, path[i].points[1].z, path[i].control.z, t + 0.01f);
						futurePosition.y = newPosition.y;
						transform.forward = futurePosition - newPosition;
					}
					transform.position = newPosition;
					yield return 0;
				} else {
					yield return new WaitForSeconds(.5f);
				}
			}
			// moveToPath marks one PathPoint per node as a checkpoint and leaves the extra turn
			// curves unmarked, so exactly one node is released per node passed.
			if(path[i].checkPoint) {
				nodesInPath[cleanPosition].busy = false;	//The plane have left this node
				nodesInPath[cleanPosition].waiting = false;	
				cleanPosition++;
			}
		}
	}

	/// <summary>
	/// Turns the yaw by the signed angle over |angle|/36 seconds, because t grows 0.2 per second up
	/// to |angle|/180; a 90° turn therefore takes 2.5 seconds. It then snaps exactly to the desired
	/// forward.
	/// </summary>
	public IEnumerator AlignWithAngle(Vector3 desiredForward) {
		float angle = getAngle(transform.forward, desiredForward);
		Vector3 currentRotation = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
		Vector3 finalRotation = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + angle, transform.eulerAngles.z);
		float limitTime = Mathf.Abs(angle) / 180f;	//Pra evitar que o aviao demore muito pra completar a rotacao
		float t = 0.0f;
		while (t < limitTime) {	//Gira o aviao vagarosamente
			t += Time.deltaTime * .2f;
			transform.eulerAngles = Vector3.Lerp(currentRotation, finalRotation, t / limitTime);
			yield return 0;
		}
		transform.forward = desiredForward;
	}

	/// <summary>
	/// Takes the first free service node; if every service node is busy, it ends without moving.
	/// </summary>
	public IEnumerator PlaneToService() {
		Node serviceNode = null;
		for(int i = 0; i <  Game.instance.serviceNodes.Length; i++) {
			if(!Game.instance.serviceNodes[i].busy) {
				serviceNode = Game.instance.serviceNodes[i];
				break;
			}
		}
		if(serviceNode == null) {
			//Not available...Wait
			yield break;
		}
        Game.instance.actionBar.StartCoroutine(Game.instance.actionBar.ResetAll());

        yield return StartCoroutine(getPathFor(inNode, serviceNode.name));
		
		//Transfer to service lane
		if(inNode == "71") {
			Game.instance.laneAFree = true;
		} 
		if(inNode == "381") {
			Game.instance.laneBFree = true;
		}
		// Cleared while the plane is in transit; moveToPath sets it to the final node on arrival.
		inNode = string.Empty;
		
		//Move to the node
		yield return StartCoroutine(moveToPath(nodesInPath, true));	//true to skip the actionList.Deque coroutine
		// moveToPath with true already ran NextAction, so this advances the queue a second time.
		yield return StartCoroutine(NextAction());
        parked = false;
	}

	/// <summary>
	/// Appends the post-parking actions, which include an Atention step unless the node is on the
	/// ramp, then reserves the route and moves. moveToPath's true flag runs NextAction on arrival.
	/// </summary>
	public IEnumerator PlaneToParkNode(Node tapNode) {
			  
		ActionBar.actions[] finalActions;		
		if(tapNode.ParkedOnRamp())
		{			
			finalActions = new ActionBar.actions[]{
				ActionBar.actions.Bus,
				ActionBar.actions.Ready,
			    ActionBar.actions.TakeOff
			};			
		}
		else
		{
			finalActions = new ActionBar.actions[]{
				ActionBar.actions.Atention,
				ActionBar.actions.Bus,
				ActionBar.actions.Ready,
				ActionBar.actions.TakeOff
			};
		}
		
		for(int i = 0; i < finalActions.Length; i++) {
			actionList.Enqueue(finalActions[i]);
		}			

		yield return StartCoroutine(getPathFor(inNode, tapNode.name));
			
        //Tab position
        inNode = string.Empty;			
        parked = false;
        yield return StartCoroutine(moveToPath(nodesInPath, true));	//true to skip the actionList.Deque coroutine
    }

	/// <summary>
	/// Repeats until every node on the route is reserved. Dijkstra is rerun, yielding each time,
	/// while it returns fewer than two nodes. Index 0 is the plane's own node and may already be
	/// busy. A busy node anywhere else releases the reservations made so far and restarts the
	/// search.
	/// </summary>
	IEnumerator getPathFor(string fromNode, string toNode) {
		bool pathReserved = false;
		while (!pathReserved) {
			pathToTarget = new List<string>();
			while (pathToTarget.Count <= 1) {
				yield return Tools.instance.StartCoroutine(Tools.instance.Dijkstra(fromNode, toNode, pathToTarget, Game.instance.pGraph));
			}
			pathToTarget.Reverse();
			nodesInPath = new List<Node>();
			pathReserved = true;
			for (int i = 0; i < pathToTarget.Count; i++) {
				Node node = GameObject.Find(pathToTarget[i]).GetComponent<Node>();
				if(!node.busy) {
					//If its busy...wait...
					node.busy = true; 
				} else if (i != 0) {
					ClearPath(i);
					pathReserved = false;
					break;
				}
				nodesInPath.Add(node);
			}
		}
	}

	/// <summary>
	/// Releases nodes before the given index. The start node is released only if it is a lane entry
	/// ("0" or "621"); any other start node remains held, since the plane is still on it.
	/// </summary>
	private void ClearPath(int limit) {
		for(int i = 0; i < limit; i++) {
			Node node = GameObject.Find(pathToTarget[i]).GetComponent<Node>();
			if(i == 0) {
				if(node.name == "0" || node.name == "621") {
					node.busy = false;
				}
			} else {
				node.busy = false;
			}
		}
	}

	/// <summary>
	/// Hides every direct child whose name contains "Icon", plus all progress stages.
	/// </summary>
	public void hideAllIcons() {
		foreach (Transform child in transform) {
			if(child.name.IndexOf("Icon") != -1) {
				child.gameObject.SetActive(false);
			}
		}
		foreach (Transform progressIcon in progressIcons) {
			progressIcon.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Chooses the icon for the current action, with a sound for the attention-type icons. Any
	/// other action leaves activeIcon null and shows nothing.
	/// </summary>
	public void ShowIcon() {
		activeIcon = null;
		if(currentAction == ActionBar.actions.Park) {
			PlaySound(atentionSound, false);
			activeIcon = parkIcon;
		} else if(currentAction == ActionBar.actions.Atention) {
			PlaySound(atentionSound, false);
			activeIcon = atentionIcon;
		} else if(currentAction == ActionBar.actions.ServiceAtention) {
			PlaySound(atentionSound, false);
			activeIcon = serviceIcon;
		} else if(currentAction == ActionBar.actions.Ready) {
			activeIcon = readyIcon;
		} 
		if(activeIcon != null) {
			ShowIcon(activeIcon);
		}
	}

	/// <summary>
	/// Places the icon 0.5 above the plane and 0.4 behind it along its heading, facing world right.
	/// </summary>
	public void ShowIcon(Transform icon) {
		if(icon == readyIcon) {
			PlaySound(completedSound, false);
		}
		icon.localPosition = Vector3.zero + Vector3.up * 0.5f;
		icon.right = Vector3.right;
		icon.position -= transform.forward.normalized * 0.4f;
		icon.gameObject.SetActive(true);
	}

	/// <summary>
	/// Completes the current action and advances to the next. At a Park step over a tap-marked
	/// node, it also removes the Park entry and possibly a following Bus entry. The queue then
	/// needs enough remaining entries for the ElementAt and Dequeue calls that follow.
	/// </summary>
	public IEnumerator NextAction() {
		//Action completed...Go to the next
		if(currentAction == ActionBar.actions.Park) {
			//Check if it is really over a park node
			Node parkNode = GameObject.Find(inNode).GetComponent<Node>();
			if(parkNode != null) {
                if (parkNode.transform.FindChild("TapMark") != null
                    || parkNode.transform.FindChild("iPad_TapMark") != null) {
                    //iPhone Node - play the Bus animation
                    actionList.Dequeue();
                    actionList.TrimExcess();
					
					//Case this is a cal/risers park node
					if (actionList.ElementAt(1) == ActionBar.actions.Bus) {
						busy = true;
						yield return StartCoroutine(ShowProgressIcon());
						busy = false;
						actionList.Dequeue();
						actionList.TrimExcess();
					}
				}
			}
		}

		//If needed...Wait to check progress icon
		if (currentAction == ActionBar.actions.DeIce
			|| currentAction == ActionBar.actions.Bags
			|| currentAction == ActionBar.actions.Gas 
			|| currentAction == ActionBar.actions.Meal 
			|| currentAction == ActionBar.actions.Package 
			|| currentAction == ActionBar.actions.Service
			|| currentAction == ActionBar.actions.Bus) {
			// busy stays true for the whole progress display.
			busy = true;
			yield return StartCoroutine(ShowProgressIcon());
			busy = false;
		}

		// Removes the action just finished; the queue must not be empty here.
		actionList.Dequeue();
		actionList.TrimExcess();
		if(actionList.Count > 0) {
			currentAction = actionList.ElementAt(0);
		} else {
			currentAction = ActionBar.actions.Clear;
		}
		ShowIcon();
		yield return null;
	}

	/// <summary>
	/// Shows stages Icon0 to Icon5, each for serviceTime seconds, so a serviceTime of 1 takes 6
	/// seconds. The icon is repositioned each frame so it follows the plane.
	/// </summary>
	public IEnumerator ShowProgressIcon() {
		for(int i = 0; i <= 5; i++) {
			hideAllIcons();
			float t = 0f;
			while(t < serviceTime) {
				t += Time.deltaTime;
				Transform icon = progressIcons.FindChild("Icon" + i);
				if(icon != null) {
					ShowIcon(icon);
				}
				yield return 0;
			}
		}
		hideAllIcons();
	}

	#region Movement
	/// <summary>
	/// Converts the node list into PathPoints, walks them with DrawPath, aligns to the final node's
	/// facing, and runs NextAction when updateActionList is true. The path needs at least two
	/// nodes, because the last node reads its predecessor.
	/// </summary>
	IEnumerator moveToPath(List<Node> path, bool updateActionList) {
		if(onParked != null && landed && actionList.Count > 0) {
			onParked(this);
		}
		moving = true;
		hideAllIcons();
		string nodeId = string.Empty;
		List<Vector3> forwards = new List<Vector3>();
		List<Vector3> positions = new List<Vector3>();
		List<float> Angles = new List<float>();
		foreach (Node node in path) {  
			positions.Add(node.transform.position);
			nodeId = node.name;
		}
		// forwards ends up with one more entry than path: one direction per hop, the last hop
		// repeated, then the final node's own forward.
		for (int i = 0; i < path.Count; i++) {
			Vector3 aForward;
			if(i < path.Count - 1) {
				aForward = (path[i + 1].transform.position - path[i].transform.position).normalized;
				forwards.Add(aForward);
			} else {
				aForward = (path[i].transform.position - path[i - 1].transform.position).normalized;
				forwards.Add(aForward);
				aForward = path[i].transform.forward.normalized;
				forwards.Add(aForward);
			}
		}
		for (int i = 0; i < path.Count - 1; i++) {
			Angles.Add(getAngle(forwards[i], forwards[i + 1]));
		}
		List<PathPoint> bezierPoints = new List<PathPoint>();
		bool adjusted = false;
		float adjust = .7f;
		// Turns under 30° get a straight segment. Sharper turns stop 0.7 short of the node and add
		// a curve through it, with the node as the control point, so the next segment starts 0.7
		// past it. For example, a turn at (5,0,0) from +x to +z runs from the start to (4.3,0,0),
		// then curves to (5,0,0.7).
		for (int i = 0; i < path.Count; i++) {
			PathPoint aPoint = new PathPoint();
			aPoint.checkPoint = true;
			// This entry holds the final hop direction and the final node's forward, not
			// positions; DrawPath skips it and AlignWithAngle uses points[1].
			if(i == path.Count - 1) {
				aPoint.points[0] = forwards[i];
				aPoint.points[1] = forwards[i+1];
				aPoint.control = Vector3.zero;
				bezierPoints.Add(aPoint);
			} 
			else if(i == path.Count - 2) {
				if(adjusted) {
					aPoint.points[0] = positions[i] + forwards[i] * adjust;
				} else {
					aPoint.points[0] = positions[i];
				}
				aPoint.points[1] = positions[i + 1];
				// The control point sits 0.2 back along the final node's forward, so the plane
				// arrives roughly facing that way.
				aPoint.control = aPoint.points[1] - forwards[i + 1] * GAME_OVER_EFFECT_TIMER;
				bezierPoints.Add(aPoint);
				
			}
			else if(Mathf.Abs(Angles[i]) < 30) {
				if(adjusted) {
					aPoint.points[0] = positions[i] + forwards[i] * adjust;
				} else {
					aPoint.points[0] = positions[i];
				}
				aPoint.points[1] = positions[i + 1];
				aPoint.control = aPoint.points[0] + (aPoint.points[1] - aPoint.points[0]) / 2;
				bezierPoints.Add(aPoint);
				adjusted = false;
			} else {
				if(adjusted) {
					aPoint.points[0] = positions[i] + forwards[i] * adjust;
				} else {
					aPoint.points[0] = positions[i];
				}
				aPoint.points[1] = positions[i + 1] - forwards[i] * adjust;
				aPoint.control = aPoint.points[0] + (aPoint.points[1] - aPoint.points[0]) / 2;
				bezierPoints.Add(aPoint);
				PathPoint nPoint = new PathPoint();
				nPoint.points[0] = aPoint.points[1];
				nPoint.points[1] = positions[i + 1] + forwards[i + 1] * adjust;
				nPoint.control = positions[i + 1];
				bezierPoints.Add(nPoint);
				adjusted = true;
			}
		}
		yield return StartCoroutine(DrawPath(bezierPoints, path));
		inNode = nodeId;
		moving = false;
		// Turns to face the final node's forward direction.
		yield return StartCoroutine(AlignWithAngle(bezierPoints.Last().points[1]));
		busy = false;	
		//Landed or update the list to take off
		if(updateActionList) {
			yield return StartCoroutine(NextAction());
		}
	}
	#endregion

	#region Steerage
	/// <summary>
	/// Cubic Bernstein form for one coordinate, with two control values.
	/// </summary>
	float CubicBezier(float p0, float c0, float p1, float c1, float t) {
		return (1.0f - t) * (1.0f - t) * (1.0f - t) * p0 + 3.0f * (1.0f - t) * (1.0f - t) * t * c0 + 3.0f * (1.0f - t) * (t * t) * c1 + t * t * t * p1;
	}

	/// <summary>
	/// Quadratic Bernstein form; note the argument order: start, end, then control.
	/// </summary>
	float QuadraticBezier(float p0, float p1, float c0, float t) {
		return (1.0f - t) * (1.0f - t) * p0 + 2.0f * (1.0f - t) * t * c0 + t * t * p1;
	}

	/// <summary>
	/// Approximates the length with 10 chords in the XZ plane, ignoring height.
	/// </summary>
	float Bezier_Lenght(Vector3[] points, Vector3[] controls) {
		float t;
		float length = 0.0f;
		int precision = 10;
		
		Vector2 lastPos, currentPos;
		lastPos = new Vector2();
		
		for (int i = 0; i <= precision; i++) {	//Pega o tamanho da bezier
			t = (float)i / precision;
			currentPos.x = CubicBezier(points[0].x, controls[0].x, points[1].x, controls[1].x, t);
			currentPos.y = CubicBezier(points[0].z, controls[0].z, points[1].z, controls[1].z, t);
			if (i > 0) {
				length += Vector2.Distance(currentPos, lastPos);
			}
			lastPos = currentPos;
		}
		return length;
	}

	/// <summary>
	/// For a straight segment from (0,0,0) to (4,0,0) with a midpoint control, the chords sum to 4.
	/// </summary>
	float Bezier_Lenght(Vector3[] points, Vector3 control) {
		float t;
		float length = 0.0f;
		int precision = 10;
		
		Vector2 lastPos, currentPos;
		lastPos = new Vector2();
		
		for (int i = 0; i <= precision; i++) {	//Pega o tamanho da bezier
			t = (float)i / precision;
			currentPos.x = QuadraticBezier(points[0].x, points[1].x, control.x, t);
			currentPos.y = QuadraticBezier(points[0].z, points[1].z, control.z, t);
			if (i > 0) {
				length += Vector2.Distance(currentPos, lastPos);
			}
			lastPos = currentPos;
		}
		return length;
	}

	/// <summary>
	/// Compares only the first two entries, so the array needs at least two; on a tie the second
	/// one wins.
	/// </summary>
	Node GetCloserToTransform(GameObject[] nodesArray) {
		float distance0 = Vector3.Distance(transform.position, nodesArray[0].transform.position);
		float distance1 = Vector3.Distance(transform.position, nodesArray[1].transform.position);
		if(distance0 < distance1) {
			return nodesArray[0].GetComponent<Node>();
		} 
		return nodesArray[1].GetComponent<Node>();
	}
	#endregion
	#region NPC Steerage
	/// <summary>
	/// Extends past the segment end along the control-to-end direction. For control (0,0,0), end
	/// (2,0,0) and distance 1, it returns (3,0,0), so a joining curve leaves without a kink.
	/// </summary>
	Vector3 GetColinealControlPoint(PathPoint lastPoint, float distance) {
		Vector3 forwardFromControl = (lastPoint.points[1] - lastPoint.control).normalized;
		return lastPoint.points[1] + forwardFromControl * distance;
	}
	#endregion
}

/// <summary>
/// One curve segment with two endpoints and a quadratic control point; checkPoint marks segments
/// whose completion releases a path node.
/// </summary>
public class PathPoint {
	public Vector3[] points = new Vector3[2];
	public Vector3 control;
	public bool checkPoint;
}
