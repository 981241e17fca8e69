/*
 * Each parked A380 adds a count-th to progress until complete.
 */
using UnityEngine;

public class A380Landed : Achivement
{

    void Awake()
    {
        Airplane.onParked += OnPark;
    }

    public int count;
    void OnPark(Airplane plane)
    {
        if (plane.IsA380() && !complete) {
            // With count 4, each parking adds 0.25.
            progress += 1.0f / count;
        }
    }
	void OnDestroy()
    {
        Airplane.onParked -= OnPark;
    }
}
