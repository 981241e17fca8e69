/*
 * Draws debug buttons that clear all saved prefs, force game over when a Game instance exists, or
 * mark this object's achievement complete, which also fires onCompleted.
 */
using UnityEngine;

public class GOHelp : MonoBehaviour {
    void OnGUI() {
        if (GUILayout.Button("RESET")) {
            PlayerPrefs.DeleteAll();
        }
        if (Game.instance!=null && GUILayout.Button("GAMEOVER!!!!!!")) {
            Game.instance.gameOver = true;
        }
        if (GUILayout.Button("DO BUG!!!!!!11111")) {
            GetComponent<Achivement>().progress = 1;
        }
    }

}
