/*
 * Completes the achievement once a running game has lasted targetTime × 60 of Stats.gameLength:
 * targetTime 5 needs a gameLength of 300.
 */
using UnityEngine;

public class GameLengthAchivement : Achivement {
    public float targetTime;

    private void FixedUpdate() {
        if (Game.isPlaying && !complete) {
            if (Stats.gameLength >= targetTime * 60.0f) {
                progress = 1.0f;
            }
        }
    }
}
