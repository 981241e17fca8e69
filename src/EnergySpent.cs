using UnityEngine;

public class A380Landed : Achivement
{

    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so destroyed duplicates stop counting.
        Airplane.onParked += OnPark;
    }

    public int count;
    void OnPark(Airplane plane)
    {
        if (plane.IsA380() && !complete) {
            // Each A380 adds 1/count; with count 4 each adds 0.25 and the fourth completes it.
            progress += 1.0f / count;
        }
    }
	void OnDestroy()
    {
        Airplane.onParked -= OnPark;
    }
}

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
            // Set from the running total rather than added to: 3 serviced of 10 gives 0.3.
            progress = (float)Stats.aircraftServiced / count;
        }
	}
	void OnDestroy()
	{
        Game.onService -= OnService;
	}
}

public class AircraftsSentOff : Achivement
{
	
	void Awake()
	{
		Game.onPlaneServed+= OnPlaneServed;
	}
	
	public int count;
    public bool isHelicopter;
	void OnPlaneServed(Airplane plane)
	{
		// Counts only helicopters or only planes, as isHelicopter says.
		if(plane.IsHelicopter == isHelicopter && !complete) {
			progress+= 1.0f / count;

		}
	}
	void OnDestroy()
	{
		Game.onPlaneServed -= OnPlaneServed;
	}
}

public class NoMistakesInService : Achivement
{
	
	void FixedUpdate()
	{
        if (Game.isPlaying && Game.instance != null && !complete) {
            // targetTime is in minutes: 5 means 300 seconds without mistakes.
            if (Game.instance.secondsWithoutMistakes >= targetTime * 60) {
                progress = 1.0f;
            }
        }
			
	}

    public float targetTime;
}

public class LandedCount : Achivement
{

    public int targetCount;
    void FixedUpdate()
    {
        if (Game.isPlaying && !complete) {
            // Completes on the first physics step where busy reaches targetCount.
            if (NodeStateCounter.busy >= targetCount) {
                progress = 1.0f;
            }
        }
			
    }
}
