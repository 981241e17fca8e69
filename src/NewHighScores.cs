/*
 * Refreshes the high-score view from Stats every time the view is about to appear. Totals are
 * written through TextHelper capped at 99999, and the longest game is written as hh:mm:ss with two
 * digits per part.
 */
using UnityEngine;

public class NewHighScores : UIController 
{
    public TextHelper aircraftSentOffText;
    public TextHelper aircraftServicedText;
    public TextHelper averageScoreText;
    public TextHelper highScoreText;
    public UIText longestGameText;
    public TextHelper mostAircraftsText;
    public TextHelper recentScoreText;

	public override void ViewWillAppear ()
	{
		SetValues ();
	}

	void SetValues()
    {
        SetValue(highScoreText, Stats.highScore);
        SetValue(recentScoreText, Stats.recentScore);
        SetValue(averageScoreText, Stats.averageScore);
        SetValue(aircraftSentOffText, Stats.totalAircraftSentOff);
        SetValue(aircraftServicedText, Stats.totalAircraftServiced);
        SetValue(mostAircraftsText, Stats.mostAircraft);
        System.TimeSpan span = System.TimeSpan.FromSeconds(Stats.longestGame);
		longestGameText.text = span.Hours.ToString("D2") + ":" + span.Minutes.ToString("D2") + ":" + span.Seconds.ToString("D2");
    }
	
	private void SetValue(TextHelper text, int val)
    {
        // Values above 99999 are capped, so 123456 shows "99999". No zero padding is added here,
        // unlike HighScores.SetValue.
        if (val > 99999)
        {
            val = 99999;
        }
        
        text.text = val.ToString();
        text.ApplyHelper();
    }
}
