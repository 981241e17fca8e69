/*
 * Draws a button that resets Stats and deletes every saved PlayerPrefs key.
 */
using UnityEngine;

public class PlayerPrefsClear : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnGUI () 
	{
		if (GUILayout.Button ("Clear Stats")){
			Stats.Reset();
			PlayerPrefs.DeleteAll();
		}
	}
	
}
