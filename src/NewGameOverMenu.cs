/*
 * Fills the game-over view from Stats at Start and saves the stats only once the view has
 * appeared. The high-score comparison therefore runs before Stats.SaveStats is called.
 */
using UnityEngine;

public class NewGameOverMenu : UIController
{
	public UIText      gameLengthText;
	public GameObject  highScoreLabel;
	public UILayer     lostTitle;
	public TextHelper  mostAircraftText;
	public TextHelper  recentScoreText;

	void Start()
	{
	    recentScoreText.text = Stats.score.ToString();
	    recentScoreText.ApplyHelper();
	    mostAircraftText.text = Stats.aircraftSentOff.ToString();
	    mostAircraftText.ApplyHelper();
	    System.TimeSpan span = System.TimeSpan.FromSeconds(Stats.gameLength);
	    // D2 pads each part to two digits, so 3725 seconds shows as "01:02:05".
	    gameLengthText.text = span.Hours.ToString("D2") + ":" + span.Minutes.ToString("D2") + ":" + span.Seconds.ToString("D2");
	    if (Stats.score > Stats.highScore)
	    {
	        highScoreLabel.gameObject.SetActive(true);
	        lostTitle.show = false;
	    }
	    else
	    {
	        highScoreLabel.gameObject.SetActive(false);
	        // When no new record was set, the lost title follows this view's own UILayer show
	        // value instead of being forced on.
	        lostTitle.show = GetComponent<UILayer>().show;
	    }
	}

	public override void ViewDidAppear ()
	{
		Stats.SaveStats();
	}
}
