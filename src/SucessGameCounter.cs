/*
 * Counts games that reach successGameLength minutes. The active flag is set while no game is
 * running and cleared when a game counts, so each game adds only once. Each counted game adds
 * 1/targetGameCount, for example 0.25 when targetGameCount is 4.
 */
using UnityEngine;

public class SucessGameCounter : Achivement
{
	bool active;
	public int successGameLength = 10;
	public int targetGameCount;
	
	void Update()
	{
		if(!Game.isPlaying && !active)
		{
			active = true;
		}
		if(!complete && Game.isPlaying && active)
		{
			if(Stats.gameLength >= successGameLength * 60)
			{
				progress += 1.0f / targetGameCount;
				active = false;
			}
		}
	}
}
