/*
 * Counts returns to normal weather after a winter or night that this instance tracks, adding
 * 1/count for each: count 3 needs three such returns. A level load while a game has started resets
 * unfinished progress, so the survivals must happen within one run.
 */
using UnityEngine;

public class SurviveWeather : Achivement {
    public int count;
    public bool surviveNight;
    public bool surviveWinter;


    private void Awake() {
        Game.onWeaterNormalize += OnSummerReturns;
    }

    private void OnLevelWasLoaded(int level) {
        if (!complete && Game.started) {
            progress = 0;
        }
    }

    private void OnSummerReturns(bool winter, bool night) {
        if (!complete) {
            // && binds tighter than ||, so either tracked condition alone counts.
            if (winter && surviveWinter || night && surviveNight) {
                progress += 1.0f / count;
            }
        }
    }

    private void OnDestroy() {
        Game.onWeaterNormalize -= OnSummerReturns;
    }
}
