/*
 * Picks the device prefix used for scene names from the screen aspect ratio, then clears the Game
 * instance and frees unused memory.
 */
using UnityEngine;

/*
Attached in Game object.
Init stuff
*/
public class GameInit: MonoBehaviour {
    const float IPAD_ASPECT = 4.0f / 3.0f;

    void Awake() {
        var aspect = (float) Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
        // 2048x1536 gives 1.333, which is below 0.1 and counts as iPad. 1136x640 gives 1.775 and
        // counts as iPhone.
        if(aspect-IPAD_ASPECT < 0.1f) {
            Game.deviceSuffix = "iPad_";
        } else {
            Game.deviceSuffix = "iPhone_";
        }
        Game.instance = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
