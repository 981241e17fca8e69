/*
 * Chooses the game service at start: Game Center on the iPhone player and the Android service on
 * every other platform. It initializes the service and wires the services button. A click opens
 * the service's leaderboard, or, when there is no current service, opens the local HighScores
 * screen with the achievements part.
 */
using UnityEngine;

public class GameServicesController : MonoBehaviour {
    public GameServices androidGameServices;
    GameServices currentGameServices;
    public UIButton gsButton;
    public HighScoresPartsController hsParts;
    public GameServices iosGameServices;
    public UIStatesController uiCtrl;

    void Start() {
        // Game Center on the iPhone player, the Android service elsewhere.
        currentGameServices = Application.platform == RuntimePlatform.IPhonePlayer ? iosGameServices : androidGameServices;
        currentGameServices.Init();
        gsButton.onClicked += OnGSButtonClicked;
    }

    void OnGSButtonClicked(UIButton button) {
        if (currentGameServices != null) {
            currentGameServices.ShowLeaderboard();
        }
        else {
            // The parts are switched only when achievements are not already showing, and the
            // button state is updated to match.
            if (!hsParts.achivements.gameObject.active) {
                hsParts.achivements.gameObject.SetActive(true);
                hsParts.local.gameObject.SetActive(false);
                hsParts.UpdateButtonState();
            }
            uiCtrl.Show("HighScores");
        }
    }
}
