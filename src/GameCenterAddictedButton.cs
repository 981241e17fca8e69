/*
 * On iPhone or Android the button is enabled, and on every platform the "soon" banner is hidden at
 * start.
 */
using UnityEngine;

public class GameCenterAddictedButton : MonoBehaviour {
    public UIButton btn;
    public GameObject soonBaner;

    private void Start() {
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.Android) {
            this.btn.enabled = true;
        }
        soonBaner.SetActive(false);
    }
}
