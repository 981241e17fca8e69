using UnityEngine;

/// <summary>
/// Turned off in the macOS and Windows players and in the macOS editor.
/// </summary>
public class HideInDEsctop : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.OSXPlayer || 
		    Application.platform == RuntimePlatform.WindowsPlayer || 
		    Application.platform == RuntimePlatform.OSXEditor) {
			gameObject.SetActive( false);	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
