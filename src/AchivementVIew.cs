/*
 * Each time it is enabled, reads one achievement's stored progress from PlayerPrefs, where a
 * missing key reads as 0. It shows the done icon at 1 or more and the progress icon below that,
 * fills the bar with the value, and sets the plane editors' alpha to 0.9 when done or 0.5
 * otherwise.
 */
using UnityEngine;

/// <summary>
/// Checks if the achivement is done and displayes progress bar.
/// </summary>
public class AchivementVIew : MonoBehaviour {
    public string achivementID;
    public GameObject iconDone;
    public GameObject iconProgress;
    public PlaneEditor[] planeEditors;
    public UIProgressBar progressBar;

    private void OnEnable() {
        var progress = PlayerPrefs.GetFloat(achivementID);
        if (iconProgress) {
            iconProgress.active = progress < 1;
        }
        if (iconDone) {
            iconDone.active = progress >= 1;
        }
        if (progressBar) {
            progressBar.progress = progress;
        }
        foreach (var p in planeEditors) {
            p.alpha = progress >= 1 ? 0.9f : 0.5f;
        }
    }
}
