using UnityEngine;
using System.Collections;

/// <summary>
/// One-second tick timer that raises OnLapComplete every lapSeconds seconds.
/// </summary>
public class Cron : MonoBehaviour {

	public delegate void LapEventHandler();
	public event LapEventHandler OnLapComplete;
	
	private int lapSeconds;
	private bool paused;
	private int seconds;
	private bool timerRunning;

	// Use this for initialization
	void Start () 
	{
		seconds = 0;
		timerRunning = false;
		paused = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartTimer(int lap)
	{
		// A second start while the timer runs is ignored, so only one coroutine is counting.
		if (timerRunning) return;

		lapSeconds = lap;
		seconds = 0;
		timerRunning = true;
		paused = false;
		StartCoroutine(RunTimer());
	}

	public void ResumeTimer()
	{
		if (paused) 
		{
			timerRunning = true;
			paused = false;
			// Pause stopped the old coroutine, so this one is the only one counting.
			StartCoroutine(RunTimer());
		}
	}

	public void PauseTimer()
	{
		if (timerRunning)
		{
			timerRunning = false;
			paused = true;
			StopAllCoroutines();
		}
	}

	public void ResetTimer()
	{
		seconds = 0;
		timerRunning = false;
		paused = false;
		StopAllCoroutines();
	}

	IEnumerator RunTimer()
	{
		while (timerRunning) 
		{
			yield return new WaitForSeconds (1);
			seconds++;
			// Raises the event when seconds reaches a multiple of lapSeconds; lapSeconds of 0 throws
			// DivideByZeroException.
			if  (seconds == 0 || (seconds % lapSeconds != 0 )); // nothing 
			else
			{
				seconds = 0;
				
				if (OnLapComplete != null){
					OnLapComplete();}	
			}
		}
	}	
}
