using UnityEngine;

public class Deactivator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Sets the active state to its current value every physics step.
	/// </summary>
	void FixedUpdate () {

		gameObject.SetActive( gameObject.active);
	}
}
