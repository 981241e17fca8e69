using UnityEngine;
using System;

/// <summary>
/// One-shot countdown on its own GameObject, in unscaled time so it runs while the game is frozen.
/// onTimeUp is raised once at zero; a handler may re-arm it with SetTime, otherwise the timer's
/// object is destroyed.
/// </summary>
public class Timer : MonoBehaviour {

	public Action<Timer> onTimeUp;

	private float timeLeft;
	private bool running;

	public static Timer Create(float seconds) {
		Timer timer = new GameObject("Timer").AddComponent<Timer>();
		timer.SetTime(seconds);
		return timer;
	}

	public void SetTime(float seconds) {
		timeLeft = seconds;
		running = true;
	}

	void Update() {
		if (!running) return;
		timeLeft -= Time.unscaledDeltaTime;
		if (timeLeft > 0f) return;
		running = false;
		if (onTimeUp != null) onTimeUp(this);
		if (!running) Destroy(gameObject);
	}
}
