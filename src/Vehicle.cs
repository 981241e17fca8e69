/*
 * Moves a ground vehicle along a node path. MoveV gets a route of node names from Tools.Dijkstra,
 * builds quadratic Bezier segments with extra corner arcs at sharper turns, and steps through them
 * each frame. Update casts three rays ahead and clears freeRoute when it hits a moving vehicle or
 * another vehicle's VFollow, which pauses DrawPath. After the walk it can play the idle sound
 * while the plane's next action runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Vehicle : MonoBehaviour {

	public AudioClip actionSound;
	public float centralLength;
	public string impactedVehicle;
	public bool moving;
	public AudioClip movingSound;
	public string returnPoint;
	public float sideLenght;
	public Airplane toPlane;

	/// <summary>
	/// Set by getPathFor and walked by MoveV; getPathFor replaces both lists on each call.
	/// </summary>
	private List<Node> nodesInPath = new List<Node> ();
	private List<string> pathToTarget = new List<string> ();

	#region MonoBehaviour
	void Start () {

        this.GetComponent<AudioSource>().volume = AudioManager.instance.fxVolume;
		moving = false;	
		freeRoute = true;
		impactedVehicle =string.Empty;
	}
	
	void  OnDrawGizmos (){
			
		Gizmos.color = Color.red;
		Vector3 direction = transform.forward;
		Vector3 leftDir = transform.forward + transform.right * 0.3f;
		Vector3 rightDir = transform.forward - transform.right * 0.3f;

		Gizmos.DrawLine (transform.position, transform.position + direction * centralLength);
		Gizmos.DrawLine (transform.position,transform.position + leftDir * sideLenght);
		Gizmos.DrawLine (transform.position, transform.position + rightDir * sideLenght);
		}

	void Update () {
		freeRoute = true;

		Vector3 direction = transform.forward;
		Vector3 leftDir = transform.forward + transform.right * 0.3f;
		Vector3 rightDir = transform.forward - transform.right * 0.3f;

		RaycastHit raycastHit;

				// The || stops at the first ray that hits, so raycastHit holds only that hit.
				if (Physics.Raycast (transform.position, direction, out raycastHit, centralLength) ||
				  Physics.Raycast (transform.position, leftDir, out raycastHit, sideLenght) ||
				  Physics.Raycast (transform.position, rightDir, out raycastHit, sideLenght)
					) {
			
			Vehicle vehicleHit = raycastHit.transform.gameObject.GetComponent<Vehicle> ();
			VFollow vFollowHit = raycastHit.transform.gameObject.GetComponent<VFollow> ();

			if (vehicleHit != null) {
				if (vehicleHit.moving) {
					freeRoute = false;
					impactedVehicle = vehicleHit.name;
				
					// Breaks mutual waits: when two moving vehicles each name the other, the one
					// whose name parses to the larger integer goes on. For example, "7" facing "3"
					// moves and "3" waits. Names must parse as integers.
					if (vehicleHit.impactedVehicle == this.name && int.Parse (transform.name) > int.Parse (vehicleHit.name)) {
						freeRoute = true;
					}
				}
			} 
			else if (vFollowHit != null) {
				// A VFollow blocks only when its parentObject is another vehicle that is moving.
				if (vFollowHit.parentObject != this && vFollowHit.parentObject.moving)	{
					freeRoute = false;
				}
			}
		}
		else
		{
			impactedVehicle= string.Empty;
		}
	}
	#endregion


	#region Public
	public void PlayIddleSound ()
	{
		if (actionSound != null) {
			GetComponent<AudioSource>().loop= true;
			GetComponent<AudioSource>().clip = actionSound;
			GetComponent<AudioSource>().Play ();		
		}
	}
	public void StopSound ()
	{
		if (GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().Stop ();
		}
	}
	
	/// <summary>
	/// Waits for the route search to finish, then for the whole move along nodesInPath.
	/// </summary>
	public IEnumerator MoveV (string fromNode, string toNode, bool updateActions, bool eraseLast){
		
		yield return StartCoroutine(getPathFor(fromNode,toNode));
				
		yield return StartCoroutine(moveToPath (nodesInPath,updateActions));
	}
	
	/// <summary>
	/// Returns the signed turn in degrees from the Acos of the dot product, negated when the cross
	/// product's y is negative; for example, (0,0,1) to (1,0,0) has a cross y of 1 and gives +90.
	/// </summary>
	public  float getAngle (Vector3 originForward, Vector3 targetForward){
		
		if (originForward == targetForward){
			return 0; 
		}
		float dot = Vector3.Dot (originForward,targetForward);
		float angle = Mathf.Acos (dot) * Mathf.Rad2Deg;
		
		if (Vector3.Cross (originForward, targetForward).y < 0){
			angle *= -1;
		}
				
		return angle;
	}
	#endregion

	#region Private
	private IEnumerator getPathFor (string fromNode, string toNode){
		pathToTarget = new List<string> ();
		// Reruns the search while pathToTarget holds fewer than two names.
		while (pathToTarget.Count <= 1) {
			yield return Tools.instance.StartCoroutine (Tools.instance.Dijkstra (fromNode, toNode, pathToTarget, Game.instance.vGraph));
		}
		pathToTarget.Reverse ();
		nodesInPath = new List<Node> ();
		foreach (string nodeName in pathToTarget) {
			Node aNode = GameObject.Find (nodeName).GetComponent<Node> ();
			nodesInPath.Add (aNode);
		}
	}

	/// <summary>
	/// Walks every segment but the last at 2 units per second, with time per segment being its
	/// estimated length over speed. For example, a 3-unit segment takes 1.5 s, about 0.011 of t per
	/// frame at 60 fps. While freeRoute is false it waits in half-second steps without advancing t.
	/// </summary>
	private IEnumerator DrawPath (List<PathPoint> path, List<Node> nodesInPath){
		float speed = 2F;
		float t=0;		
		if (movingSound!=null) {
			GetComponent<AudioSource>().loop= true;
			GetComponent<AudioSource>().clip = movingSound;
			GetComponent<AudioSource>().Play ();
		}
		for (int i=0; i< path.Count-1; i++) {
			t=0;
				
			float limitTime;
			if (speed!=0){
			limitTime = Bezier_Lenght(path[i].points,path[i].control)/speed;}
			else{ limitTime =2;}
			while (t<1) {
				if (freeRoute){
					t+=Time.deltaTime * (1/limitTime);
					Vector3 current = transform.position;
					current.x = QuadraticBezier(path[i].points[0].x, path[i].points[1].x, path[i].control.x,t);
					current.z = QuadraticBezier(path[i].points[0].z, path[i].points[1].z, path[i].control.z,t);
					current.y = Mathf.Lerp(path[i].points[0].y, path[i].points[1].y,t);
					if (t+0.01F<1){	
						
						Vector3 future = transform.position;
						future.x = QuadraticBezier(path[i].points[0].x, path[i].points[1].x, path[i].control.x,t+0.01F);
						future.z = QuadraticBezier(path[i].points[0].z, path[i].points[1].z, path[i].control.z,t+0.01F);
						future.y = current.y;
						transform.forward = future-current;
						}
					transform.position = current;
					yield return 0;
				} else {
						yield return new WaitForSeconds(0.5F);
				}
					
		}
	}
		moving =false;	
		if (GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().Stop ();
		}
	}
	private float CubicBezier(float p0, float c0, float p1, float c1, float t){
		return (1 - t) * (1 - t) * (1-t) * p0 + 3*((1-t)*(1-t))*t* c0 + 3*(1-t)*( t*t) *c1+ t*t*t*p1;
	}

	/// <summary>
	/// The control comes third; at t = 0.5 this gives (p0 + 2c0 + p1) / 4, and a control at the
	/// chord midpoint makes a straight line.
	/// </summary>
	private float QuadraticBezier(float p0, float p1, float c0, float t){
		return (1 - t) * (1 - t) * p0 + 2 * (1-t)*t*c0 + t*t * p1;
		}

	/// <summary>
	/// Written by Update and read by DrawPath on every frame of motion.
	/// </summary>
	bool freeRoute;

	public IEnumerator moveToPath (List<Node> path, bool updateActionList){
		moving = true;
		// forwards gets one more entry than path: the direction to each next node, then the
		// arrival direction and the last node's own forward; this needs at least two nodes.
		List<Vector3> forwards = new List<Vector3> ();
		List<Vector3> positions = new List<Vector3>();
		List<float> Angles = new List<float> ();
		foreach (Node node in path) {
			positions.Add(node.transform.position);
		}
		for (int i=0; i<path.Count;i++) {
			Vector3 aForward;
			if (i<path.Count-1) {
				aForward = (path [i + 1].transform.position - path [i].transform.position).normalized;
				forwards.Add (aForward);
			} else {
				aForward = (path [i].transform.position - path [i-1].transform.position).normalized;
				forwards.Add (aForward);
				aForward = path [i].transform.forward.normalized;
				forwards.Add (aForward);
				
			}
		}

		// Angles[i] is the turn at node i+1; the final one compares the last leg with itself and
		// so is 0.
		for (int i=0; i< path.Count-1;i++) {
			Angles.Add (getAngle (forwards [i], forwards [i + 1]));
		}
		List<PathPoint> bezierPoints = new List<PathPoint> ();
		bool adjusted = false;
		float adjust =0.2F;
		// Turns under 30 degrees get a straight segment with a midpoint control. Sharper turns end
		// 0.2 short of the next node and add an arc, controlled by that node, to 0.2 past it;
		// adjusted then starts the next segment at that point.
		for (int i=0; i<path.Count;i++) {
			PathPoint aPoint = new PathPoint ();
			aPoint.checkPoint = true;
                
			// This entry holds direction vectors, not positions; DrawPath stops before it.
			if (i == path.Count - 1) {
				aPoint.points [0] = forwards [i];
				aPoint.points [1] = forwards [i + 1];
				aPoint.control = Vector3.zero;
				bezierPoints.Add (aPoint);
			} else if (Mathf.Abs (Angles [i]) < 30) {
				if (adjusted) {
					aPoint.points [0] = positions [i]+forwards[i]*adjust;
				} else {
					aPoint.points [0] = positions[i];
				}
				aPoint.points [1] = positions [i + 1];
				aPoint.control = aPoint.points [0] + (aPoint.points [1] - aPoint.points [0]) / 2;
				bezierPoints.Add (aPoint);
				adjusted = false;
			} else {
				if (adjusted) {
					aPoint.points [0] = positions [i]+forwards[i]*adjust;
				} else {
					aPoint.points [0] = positions[i];
				}
				aPoint.points [1] = positions [i + 1]-forwards[i]*adjust;
				aPoint.control = aPoint.points [0] + (aPoint.points [1] - aPoint.points [0]) / 2;
				bezierPoints.Add (aPoint);
				PathPoint nPoint = new PathPoint ();
				nPoint.points [0] = aPoint.points [1];
				nPoint.points [1] = positions [i + 1]+forwards[i+1]*adjust;
				nPoint.control = positions [i + 1];
				bezierPoints.Add (nPoint);
				adjusted = true;
			}
		}
		
		yield return StartCoroutine(DrawPath (bezierPoints,path));
		
		moving = false;
		// Plays the idle sound while toPlane.NextAction runs, so toPlane must be set.
		if (updateActionList) {
			PlayIddleSound ();
			yield return StartCoroutine (toPlane.NextAction ());
			StopSound ();
		}		
	}
	
	/// <summary>
	/// Sums 10 chords over 11 samples in x and z, ignoring y; for example, (0,0,0) to (4,0,0) with
	/// a midpoint control gives 4.
	/// </summary>
	private float Bezier_Lenght (Vector3[] points, Vector3 control){
		float t;
		float length =0;
		int curveResolution = 10;
		Vector2 lastPos = new Vector2 ();
		for (int i=0; i<=curveResolution; i++) {
			t = i/(float)curveResolution;
			Vector2 currentPos;
			currentPos.x = QuadraticBezier(points[0].x, points[1].x, control.x, t);
			currentPos.y = QuadraticBezier(points[0].z, points[1].z, control.z, t);
			if (i>0){
				length+= Vector2.Distance(currentPos,lastPos);}
			lastPos = currentPos;}
		
		return length;
	}

	private float Bezier_Lenght (Vector3[] points, Vector3[] controls){
		float t;
		float length =0;
		int curveResolution = 10;
		Vector2 lastPos = new Vector2 ();
		for (int i=0; i<=curveResolution; i++) {
			t = i/(float)curveResolution;
			Vector2 currentPos;
			currentPos.x = CubicBezier(points[0].x, controls[0].x, points[1].x, controls[1].x, t);
			currentPos.y = CubicBezier(points[0].z, controls[0].z, points[1].z, controls[1].z, t);
			if (i>0){
				length+= Vector2.Distance(currentPos,lastPos);}
			lastPos = currentPos;}
		
		return length;
	}
	#endregion
}
