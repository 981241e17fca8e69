using UnityEngine;
using System.Collections;

/// <summary>
/// A runway's landing alert: shows the alert (and the A380 effect for an A380), sounds this
/// object's AudioSource when effects are on, and hides them again after time seconds.
/// </summary>
public class AlertLanding : MonoBehaviour {

	public GameObject alert;
	public GameObject a380Effect;
	public float time;

	public IEnumerator ShowAlert(bool isA380) {
		alert.SetActive(true);
		if (isA380) a380Effect.SetActive(true);
		if (Game.soundFxEnabled) GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(time);
		alert.SetActive(false);
		if (isA380) a380Effect.SetActive(false);
	}
}
