/*
 * Completes once the running game stays mistake-free for targetTime minutes.
 */
using UnityEngine;

public class NoMistakesInService : Achivement
{
	
	void FixedUpdate()
	{
        if (Game.isPlaying && Game.instance != null && !complete) {
            if (Game.instance.secondsWithoutMistakes >= targetTime * 60) {
                progress = 1.0f;
            }
        }
			
	}

    /// <summary>
    /// 1.5 means 90 seconds.
    /// </summary>
    public float targetTime;
}
