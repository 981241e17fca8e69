/*
 * Passes target show and hide calls on to its node.
 */
using UnityEngine;

public class NodeTarget : MonoBehaviour {

	public  Node  node ;
    public void EnableTarget(Airplane airplane){
	node.EnableTarget ( airplane);
	}
	
	public void  DisableTarget ( bool show){
	
		node.DisableTarget ( show);
	}
}
