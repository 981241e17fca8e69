/*
 * Each service sets progress to Stats' serviced total over count.
 */
using UnityEngine;

public class AircraftRepaired : Achivement
{
	
	void Awake()
	{
        Game.onService+= OnService;
	}

    public int count;
	void OnService(Airplane plane)
	{
        if (!complete) {
            // Float cast: 3 of 4 gives 0.75, not 0.
            progress = (float)Stats.aircraftServiced / count;
        }
	}
	void OnDestroy()
	{
        Game.onService -= OnService;
	}
}
