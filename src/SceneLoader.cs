/*
 * On start, frees unused assets and asynchronously loads the named scene with the device prefix.
 * For example, "Game" becomes "iPhone_Game", while "Menu" always loads the iPad menu.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour {
	public string scene;
	// Use this for initialization
	void Start () {
        Resources.UnloadUnusedAssets();
        Resources.UnloadUnusedAssets();
        if(scene != "Menu") {
            Application.LoadLevelAsync(Game.deviceSuffix + scene);
        } else {
            Application.LoadLevelAsync("iPad_Menu");
        }
	}
	
}
