/*
 * When enabled, flips visibility between frame1 and frame2 every lightingLength seconds until
 * about length seconds pass, playing sound on each flip if effects are on, then leaves frame1
 * shown and frame2 hidden.
 */
using UnityEngine;
using System.Collections;

public class A380Effect : MonoBehaviour {

	public UIElement frame1;
	public UIElement frame2;

	public int length;
	public float lightingLength;

	public AudioClip sound;

	void OnEnable() {
		GetComponent<AudioSource>().volume = Game.volume;
		StartCoroutine(Effect());
	}

	IEnumerator Effect() {
		
		float time = 0;
		bool color = false;
		while (time < length) {

			if(Game.soundFxEnabled) {
				GetComponent<AudioSource>().PlayOneShot(sound);
			} 
			
			color = !color;

			frame1.show = !(frame2.show = color);

			yield return new WaitForSeconds(lightingLength);
			time+=lightingLength;
		}

		frame1.show = true;
		frame2.show = false;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
