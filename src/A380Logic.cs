/*
 * Counts an A380 timer down one step per DecreaseA380Time call. Reaching zero marks the plane as
 * needed and requests a landing, and that request repeats on later calls while lane A is free,
 * until A380Landing clears the flag.
 */
using UnityEngine;

public class A380Logic
{
    public const int COUNTDOWN_A380_TIME_SEC = 120;
    public const int DELAY_A380_LANDING_TIME_SEC = 278;

    public A380Logic()
    {
        A380TimeSec = -1;
    }

    public int A380TimeSec { get; private set; }

    public bool IsA380Needed { get; private set; }

    public bool IsA380LandingStarted { get; private set; }

    public void DecreaseA380Time()
    {
        A380TimeSec--;
        if (A380TimeSec == 0)
        {
            IsA380Needed = true;
            Game.instance.NeedToPlaneLand();
        }
        else if (A380TimeSec <= -DELAY_A380_LANDING_TIME_SEC)
        {
            // Starting from -1, the count falls 277 steps to -278 before jumping to 120 and
            // counting down to zero.
            A380TimeSec = COUNTDOWN_A380_TIME_SEC;
        }
        if (Game.instance.laneAFree && IsA380Needed)
        {
            Game.instance.NeedToPlaneLand();
        }
    }

    public string HUDUpdateMessage()
    {
        return A380TimeSec == 0 || IsA380Needed ? "A380" : A380TimeSec < 0 ? null : string.Format("A380: {0}", A380TimeSec);
    }

    public void A380Landing()
    {
        IsA380Needed = false;
        IsA380LandingStarted = false;
    }

    public void StartLanding()
    {
        IsA380LandingStarted = true;
    }
}
