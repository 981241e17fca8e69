using UnityEngine;

public class  NewPosInDesctop : AObject {

	public Vector3 DCposition;

	// Use this for initialization
	void Start () {
		// Same desktop platform check as HideInDEsctop.
		if (Application.platform == RuntimePlatform.OSXPlayer || 
		    Application.platform == RuntimePlatform.WindowsPlayer || 
		    Application.platform == RuntimePlatform.OSXEditor) {
			    localPosition = DCposition;	
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
