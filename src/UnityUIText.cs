using UnityEngine;

/// <summary>
/// Has no behaviour of its own beyond UIElement.
/// </summary>
public class UnityUIText : UIElement {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
