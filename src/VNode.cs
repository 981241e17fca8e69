/*
 * Node variant whose Start clears busy, showTarget, waiting and target.
 */
using UnityEngine;

	
	
public class VNode : Node {

	
	
	void  Start (){
	
				busy = false;
				showTarget = false;
				waiting = false;
				target = null;
		
		}
}
