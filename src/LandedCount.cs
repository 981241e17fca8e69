/*
 * Completes once NodeStateCounter.busy reaches targetCount during play, checked each physics step.
 */
using UnityEngine;

public class LandedCount : Achivement
{

    public int targetCount;
    void FixedUpdate()
    {
        if (Game.isPlaying && !complete) {
            if (NodeStateCounter.busy >= targetCount) {
                progress = 1.0f;
            }
        }
			
    }
}
