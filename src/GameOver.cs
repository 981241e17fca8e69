/*
 * Fills the game-over screen from Stats: the score and the aircraft sent off as rows of five digit
 * meshes, and the game length as minutes and seconds. A won or lost title is chosen by comparing
 * the score with the stored high score, and Stats.SaveStats is called only after that comparison.
 */
using System;
using System.Linq;
using UnityEngine;

public class GameOver : MonoBehaviour
{
    public TextMesh gameLengthText;
    public Material greenMaterial;
    public GameObject highScoreLabel;
    public GameObject lostTitle;
    public TextMesh[] mostAircraftText;
    public TextMesh[] recentScoreText;

    public GameObject wonTitle;

    private void Start()
    {
        SetValue(recentScoreText, Stats.score);
        SetValue(mostAircraftText, Stats.aircraftSentOff);
        // The mm\:ss format drops hours, so 3725 seconds shows as "02:05".
        gameLengthText.text = string.Format(@"{0:mm\:ss}", TimeSpan.FromSeconds(Stats.gameLength));
        if (Stats.score > Stats.highScore)
        {
            highScoreLabel.active = true;
            wonTitle.active = true;
            lostTitle.active = false;
        }
        else
        {
            highScoreLabel.active = false;
            wonTitle.active = false;
            lostTitle.active = true;
        }
        Stats.SaveStats();
    }

    /// <summary>
    /// Pads the value to five characters with leading zeros and paints each padding mesh green, so
    /// 42 gives "00042" with the first three meshes green and 0 gives "00000" with four green. The
    /// text array needs at least five entries.
    /// </summary>
    private void SetValue(TextMesh[] text, int value)
    {
        if (value > 99999)
        {
            value = 99999;
        }
        string digits = value.ToString();
        for (int i = 0; i < (5 - value.ToString().Count()); i++)
        {
            digits = "0" + digits;
            text[i].GetComponent<Renderer>().material = greenMaterial;
        }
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
