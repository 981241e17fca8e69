/*
 * Fills the high-score screen from Stats once, at Start. Seven totals go through SetValue into
 * rows of five digit meshes, and the longest game is built by hand as minutes and seconds. Padding
 * zeros are painted with the green material, and so is the whole time text when no game has been
 * recorded.
 */
using System;
using System.Linq;
using UnityEngine;

public class HighScores : MonoBehaviour
{
    public TextMesh[] aircraftDeicedText;

    public TextMesh[] aircraftSentOffText;
    public TextMesh[] aircraftServicedText;
    public TextMesh[] averageScoreText;
    public Material greenMaterial;
    public TextMesh[] highScoreText;
    public TextMesh longestGameText;
    public TextMesh[] mostAircraftsText;

    public TextMesh[] recentScoreText;

    private void Start()
    {
        SetValue(highScoreText,             Stats.highScore           );
        SetValue(recentScoreText,           Stats.recentScore         );
        SetValue(averageScoreText,          Stats.averageScore        );
        SetValue(aircraftSentOffText,       Stats.totalAircraftSentOff);
        SetValue(aircraftServicedText,      Stats.totalAircraftServiced);
        SetValue(aircraftDeicedText,        Stats.totalAircraftDeiced );
        SetValue(mostAircraftsText,         Stats.mostAircraft        );

        TimeSpan span = TimeSpan.FromSeconds(Stats.longestGame);
        
        // Minutes and seconds are each padded to two digits and hours are dropped, so 3725 seconds
        // gives "2", then "02", then "02:", then "02:05".
        string minutesString = span.Minutes.ToString();
        
        if (span.Minutes.ToString().Count() == 1)
        {
            minutesString = "0" + minutesString;
        }
        
        minutesString = minutesString + ":";
        
        if (span.Seconds.ToString().Count() == 1)
        {
            minutesString = minutesString + "0" + span.Seconds;
        }
        else
        {
            minutesString = minutesString + span.Seconds.ToString();
        }
        
        longestGameText.text = minutesString;

        // Only a longest game of exactly zero turns the time text green; any other value leaves
        // its material as it is.
        if (Stats.longestGame == 0)
        {
            this.longestGameText.GetComponent<Renderer>().material = this.greenMaterial;
        }
    }

    /// <summary>
    /// A zero or negative value leaves digitCount at 0, so all five meshes read "0" and turn green.
    /// Example: 1234 gives "01234" with only the first mesh green. Text needs at least five
    /// entries.
    /// </summary>
    private void SetValue(TextMesh[] text, int value)
    {
        // The clamp keeps the text within five digits, so 123456 shows as 99999.
        if (value > 99999)
        {
            value = 99999;
        }

        string digits = string.Empty;
        
        int digitCount = 0;
        
        if (value > 0)
        {
            digits = value.ToString();
            digitCount = value.ToString().Count();
        }else
        {
            digitCount = 0;
        }
        
        for (int i = 0; i < (5 - digitCount); i++)
        {
            digits = "0" + digits;
            text[i].GetComponent<Renderer>().material = greenMaterial;
        }
        
        // By this point digits holds exactly five characters, because the padding loop adds 5
        // minus the digit count.
        for (int j = 0; j < 5; j++)
        {
            text[j].text = digits[j].ToString();
        }
    }

    private void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }
}
