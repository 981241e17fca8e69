/*
 * Node variant whose Start only clears busy; Update does nothing.
 */
using UnityEngine;

public class PNode : Node {
	void  Start (){
	
				busy = false;
		
		}
	
	void  Update (){
		
		}
		
	}
