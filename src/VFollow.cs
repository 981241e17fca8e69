using UnityEngine;

/// <summary>
/// Marks a collider as belonging to parentObject so that vehicle's own rays ignore it.
/// </summary>
public class VFollow : MonoBehaviour {
	
	/// <summary>
	/// Reference to the vehicle that spawned this object
	/// </summary>
	public Vehicle parentObject;

	void  Start (){
	
	}
	
	void  Update (){
		
	}
}
