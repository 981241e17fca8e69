/*
 * A tappable waypoint: on awake it takes the first tap-mark child it finds as its target and adds
 * a NodeTarget that points back to this node. Finger-end and mouse-down events hand the node to
 * Game.instance.setNode unless time is frozen. EnableTarget shows the mark, and enables the
 * collider, only for listed plane types and only when the node is neither busy nor waiting.
 */
using UnityEngine;
using System;
using System.Linq;

	
public class Node : MonoBehaviour {

	public static NodeTarget[] allTargetNodes;


	public string[] avalibleAirplaneTypes =  new string[]{"A","B","C","D","E"} ;
	
	public bool  busy;
	
	public Node[] next;

	public Node[]  previous;
	public  bool showTarget;

	protected  GameObject target;

	public bool waiting;
	

	void  OnDrawGizmos (){
		if (busy) {
				Gizmos.color = Color.red;
		} else {
				Gizmos.color = Color.blue;
		}
	
		Gizmos.DrawSphere (transform.position, 0.2f);
	}



	public  bool ParkedOnRamp ()
	{
		bool isParkedOnRamp = false;
		
		if (target != null) {
			// Only the plain or device-prefixed TapMark counts, not a TapMark2.
			if (target.name == "TapMark" || target.name== Game.deviceSuffix+"TapMark") {

				isParkedOnRamp = true ;
			}
		}
		return isParkedOnRamp;
	}

	#region Events

	/// <summary>
	/// Handles the finger end event.
	/// </summary>
	void  OnFingerEnd (){
				if (Time.timeScale == 0)
						return;
				Game.instance.setNode (this);
		}
	
	void  OnMouseDown (){
				OnFingerEnd ();
		}
	#endregion

	void  Awake (){
	
				showTarget = false;
				waiting = false;
				// Search order: device TapMark, device TapMark2, TapMark, TapMark2.
				Transform tapMark = transform.Find (Game.deviceSuffix+"TapMark");
				if (tapMark == null) {
						tapMark = transform.Find (Game.deviceSuffix+"TapMark2");
				}
				if (tapMark == null) {
						tapMark = transform.Find ("TapMark");		
				}
				if (tapMark == null) {
						tapMark = transform.Find ("TapMark2");
				}
				if (tapMark != null) {
						target = tapMark.gameObject;
				}
	
				if (target != null) {	

                    this.gameObject.AddComponent<NodeTarget>().node=this; 
				}
		}
	void  Start (){
				
				// Static and filled by the first Start only, so NodeTargets added later are
				// missing from it.
				if (allTargetNodes == null) {
						
						allTargetNodes = FindObjectsOfType (typeof(NodeTarget)) as NodeTarget[];
				}
		}

	public void  EnableTarget ( Airplane airplane){
				if (target!= null && !busy) {
						showTarget = avalibleAirplaneTypes.Contains (airplane.planeType) && !waiting;
						target.SetActive (showTarget);
						if (GetComponent<Collider>()!=null )
							GetComponent<Collider>().enabled = showTarget;
				}
		}
	
	public void  DisableTarget ( bool show){
				showTarget = show;
				if (target!= null && !busy) {	
						// Unlike EnableTarget, this leaves the collider as it is.
						target.SetActive (showTarget && !waiting);
				}
		}
}
