/*
 * Each served plane of the chosen kind adds a count-th to progress.
 */
using UnityEngine;

public class AircraftsSentOff : Achivement
{
	
	void Awake()
	{
		Game.onPlaneServed+= OnPlaneServed;
	}
	
	public int count;
    /// <summary>
    /// Picks helicopters (true) or other planes (false).
    /// </summary>
    public bool isHelicopter;
	void OnPlaneServed(Airplane plane)
	{
		if(plane.IsHelicopter == isHelicopter && !complete) {
			progress+= 1.0f / count;

		}
	}
	void OnDestroy()
	{
		Game.onPlaneServed -= OnPlaneServed;
	}
}
