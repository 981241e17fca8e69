/*
 * Updates the clock, the score and the A380 message roughly once per second of level time, and
 * opens the menu scene additively with time paused. Tick runs once per frame while level time
 * exceeds the ticked seconds, so after a long frame it catches up over several frames.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine.SocialPlatforms;


public class HUD : MonoBehaviour {

	public TextMesh timerText;
	public TextMesh totalText;
	public TextMesh a380Text;
	public Button menuButton;

	void Start(){
		Stats.gameLength = 0;
	}

	void Update() {
		if (Time.timeSinceLevelLoad > Stats.gameLength) {
			Tick();
		}
	}

	void Tick() {
		int seconds = Stats.gameLength++;
		TimeSpan t = TimeSpan.FromSeconds(seconds);
		timerText.text = t.Hours.ToString("D2") + ":" + t.Minutes.ToString("D2") + ":" + t.Seconds.ToString("D2");
		string totText = Stats.score.ToString();
		// Pads the score to four digits, so 42 becomes "0042"; five or more digits are left
		// unchanged.
		int totalDigits = totText.Count();
		for (int i = 0; i < 4 - totalDigits; i++) {
			totText = "0" + totText;
		}
		totalText.text = totText;

		UpdateA380Time();
	}

	#region Action
	void OnButtonUp(Button button) {
		if (button == menuButton && Time.timeScale != 0f) {
			ShowMenu();
		}
	}

	void UpdateA380Time() {
		if (Game.instance != null) {
			string message = Game.instance.a380Logic.HUDUpdateMessage();
			bool activeText = message != null;
			// A null message hides the text and keeps the previous wording.
			if (activeText) {
				a380Text.text = message;
			}
			if (a380Text.gameObject.active != activeText) {
				a380Text.gameObject.SetActive(activeText);	
			}
			Game.instance.a380Logic.DecreaseA380Time();
		}
	}

	void ShowMenu() {
		AudioManager.instance.OnMenuEnter();
		Resources.UnloadUnusedAssets();
		Resources.UnloadUnusedAssets();
		// A zero time scale also freezes level time, so ticking stops while the menu is open.
		Time.timeScale = 0f;
		Application.LoadLevelAdditiveAsync("iPad_Menu");
	}
	#endregion
}
