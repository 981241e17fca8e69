/*
 * Keeps the player's audio settings: a volume level and four on/off flags for music, ambient
 * noise, sound effects and button sounds. Start seeds any missing PlayerPrefs keys with defaults,
 * loads all five values into the static Game fields, positions the volume slider and toggles the
 * button that matches each flag. Later, slide ends and button releases update Game, the audio
 * sources involved and PlayerPrefs together.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
	public Button2 ambientNoiseButtonOff;

	public Button2 ambientNoiseButtonOn;

	public Button2 buttonsSoundButtonOff;

	public Button2 buttonsSoundButtonOn;

	public Button2 musicButtonOff;

	public Button2 musicButtonOn;

	public Button2 soundFxButtonOff;

	public Button2 soundFxButtonOn;

	public Slider volumeSlider;

	private void Start()
	{
		// Seeding must come before ReadValues, because a missing string key would hand bool.Parse
		// a value it cannot parse.
		if (!PlayerPrefs.HasKey("Volume"))
		{
			PlayerPrefs.SetFloat("Volume", 1f);
		}
		if (!PlayerPrefs.HasKey("Music"))
		{
			PlayerPrefs.SetString("Music", bool.TrueString);
		}
		if (!PlayerPrefs.HasKey("AmbientNoise"))
		{
			PlayerPrefs.SetString("AmbientNoise", bool.FalseString);
		}
		if (!PlayerPrefs.HasKey("SoundFx"))
		{
			PlayerPrefs.SetString("SoundFx", bool.TrueString);
		}
		if (!PlayerPrefs.HasKey("ButtonsSound"))
		{
			PlayerPrefs.SetString("ButtonsSound", bool.TrueString);
		}
		ReadValues();
		// Only one button of each on/off pair is toggled, chosen by the flag just loaded.
		if (Game.musicEnabled)
		{
			musicButtonOn.Toggle();
		}
		else
		{
			musicButtonOff.Toggle();
		}
		if (Game.ambientNoiseEnabled)
		{
			ambientNoiseButtonOn.Toggle();
		}
		else
		{
			ambientNoiseButtonOff.Toggle();
		}
		if (Game.soundFxEnabled)
		{
			soundFxButtonOn.Toggle();
		}
		else
		{
			soundFxButtonOff.Toggle();
		}
		if (Game.buttonsSoundEnabled)
		{
			buttonsSoundButtonOn.Toggle();
		}
		else
		{
			buttonsSoundButtonOff.Toggle();
		}
		// Listening to OnSlideEnd instead of OnSliding means volume is applied and saved once per
		// drag, on release, not every frame.
		volumeSlider.OnSlideEnd += OnVolumeChange;
	}

	private void ReadValues()
	{
		Game.volume = PlayerPrefs.GetFloat("Volume");
		// SetValue places the indicator between end points that the slider computes in its own
		// Awake, and it raises no slider event, so loading does not trigger OnVolumeChange.
		volumeSlider.SetValue(Game.volume);
		Game.musicEnabled = bool.Parse(PlayerPrefs.GetString("Music"));
		Game.ambientNoiseEnabled = bool.Parse(PlayerPrefs.GetString("AmbientNoise"));
		Game.soundFxEnabled = bool.Parse(PlayerPrefs.GetString("SoundFx"));
		Game.buttonsSoundEnabled = bool.Parse(PlayerPrefs.GetString("ButtonsSound"));
	}

	private void OnVolumeChange(float volume)
	{
		Game.volume = volume;
		// The volume is the slider's 0 to 1 value, applied to the AudioSource on the root of this
		// object's hierarchy.
		transform.root.GetComponent<AudioSource>().volume = volume;
		PlayerPrefs.SetFloat("Volume", volume);
	}

	private void OnButtonUp(Button2 button)
	{
		// Music is the only option that also switches an audio source directly, the one on the
		// scene's Menu object; the other flags only update Game and PlayerPrefs.
		if (button == musicButtonOn)
		{
			(Object.FindObjectOfType(typeof(Menu)) as Menu).GetComponent<AudioSource>().enabled = true;
			Game.musicEnabled = true;
			PlayerPrefs.SetString("Music", bool.TrueString);
		}
		else if (button == musicButtonOff)
		{
			(Object.FindObjectOfType(typeof(Menu)) as Menu).GetComponent<AudioSource>().enabled = false;
			Game.musicEnabled = false;
			PlayerPrefs.SetString("Music", bool.FalseString);
		}
		else if (button == ambientNoiseButtonOn)
		{
			Game.ambientNoiseEnabled = true;
			PlayerPrefs.SetString("AmbientNoise", bool.TrueString);
		}
		else if (button == ambientNoiseButtonOff)
		{
			Game.ambientNoiseEnabled = false;
			PlayerPrefs.SetString("AmbientNoise", bool.FalseString);
		}
		else if (button == soundFxButtonOn)
		{
			Game.soundFxEnabled = true;
			PlayerPrefs.SetString("SoundFx", bool.TrueString);
		}
		else if (button == soundFxButtonOff)
		{
			Game.soundFxEnabled = false;
			PlayerPrefs.SetString("SoundFx", bool.FalseString);
		}
		else if (button == buttonsSoundButtonOn)
		{
			Game.buttonsSoundEnabled = true;
			PlayerPrefs.SetString("ButtonsSound", bool.TrueString);
		}
		else if (button == buttonsSoundButtonOff)
		{
			Game.buttonsSoundEnabled = false;
			PlayerPrefs.SetString("ButtonsSound", bool.FalseString);
		}
	}

	private void OnDestroy()
	{
		// Unsubscribing stops the slider from invoking this handler after this component is
		// destroyed.
		volumeSlider.OnSlideEnd -= OnVolumeChange;
		Resources.UnloadUnusedAssets();
	}
}
