/*
 * Keeps the audio and language preferences in step across PlayerPrefs, the Game statics and the
 * toggles and slider. Awake seeds missing prefs, reads them into Game, copies them into the
 * toggles, hooks the handlers and applies music and volume to the audio source. Each handler then
 * writes one setting back to Game and PlayerPrefs. Start hides this layer and sets the progress
 * bar from the volume.
 */
using UnityEngine;

public class NewSettinsMenu : UINavigationController  
{
    public ToggleElement        ambientToggle;
    public AudioSource          audioSource;
    public ToggleElement        fXToggle;
    public ToggleElement        languageToggle;
    public ToggleElement        musicToggle;
    public UIProgressBar        progressBar;
    public ToggleElement        soundsToggle;
    public UISlider             volumeSlider;

    void Awake()
    {
        System.GC.Collect();
        // ReadValues must run before SetUIStates, which copies the freshly read Game values into
        // the toggles.
        ReadValues();
		SetUIStates();
        RegisterEvents();
        audioSource.enabled = Game.musicEnabled;
        // The one volume value drives both the slider's bar and the audio source.
        audioSource.volume = (volumeSlider.barProgress = Game.volume);
    }

    void Start()
    {
        GetComponent<UILayer>().show = false;
        progressBar.progress = Game.volume;
    }

	public override void ViewDidAppear ()
	{
		// Toggles are re-synced from Game each time the view appears, so values changed while it
		// was hidden show up.
		SetUIStates();
	}

    void RegisterEvents()
    {
        musicToggle.onClick += OnMusicClick;
        ambientToggle.onClick += OnAmbientClick;
        fXToggle.onClick += OnFXClick;
        soundsToggle.onClick += OnSoundClick;
        volumeSlider.onMove += OnSliderMove;
        volumeSlider.onPressed += OnSliderPressed;
		languageToggle.onClick += OnLanguageClick;
    }

    void UnregisterEvents()
    {
        musicToggle.onClick -= OnMusicClick;
        ambientToggle.onClick -= OnAmbientClick;
        fXToggle.onClick -= OnFXClick;
        soundsToggle.onClick -= OnSoundClick;
        volumeSlider.onMove -= OnSliderMove;
        volumeSlider.onPressed -= OnSliderPressed;
		languageToggle.onClick -= OnLanguageClick;
    }

    /// <summary>
    /// Each toggle handler reads the toggle's state when the click fires, so that state must
    /// already hold the new value.
    /// </summary>
    void OnMusicClick(object sender)
    {
        Game.musicEnabled = musicToggle.state;
        audioSource.enabled = Game.musicEnabled;
        // Stored as "True" or "False" by bool.ToString, which ReadValues and the other menus read
        // back with bool.Parse.
        PlayerPrefs.SetString("Music", Game.musicEnabled.ToString());
    }

    void OnAmbientClick(object sender)
    {
        Game.ambientNoiseEnabled = ambientToggle.state;
        PlayerPrefs.SetString("AmbientNoise", Game.ambientNoiseEnabled.ToString());
    }

    void OnFXClick(object sender)
    {
        Game.soundFxEnabled = fXToggle.state;
        PlayerPrefs.SetString("SoundFx", Game.soundFxEnabled.ToString());
    }

    void OnSoundClick(object sender)
    {
        Game.buttonsSoundEnabled = soundsToggle.state;
        PlayerPrefs.SetString("ButtonsSound", Game.buttonsSoundEnabled.ToString());
    }

	void OnLanguageClick(object sender)
	{
		Game.localized = languageToggle.state;
        // True selects the ru content in AboutMenu. Assets and garbage are then cleared after the
        // switch.
        PlayerPrefs.SetString("GameLanguage", Game.localized.ToString());
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
	}

	private void SetUIStates()
    {
        musicToggle.state = Game.musicEnabled;
        ambientToggle.state = Game.ambientNoiseEnabled;
        fXToggle.state = Game.soundFxEnabled;
        soundsToggle.state = Game.buttonsSoundEnabled;
		languageToggle.state = Game.localized;
    }

    private void ReadValues()
    {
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
            // Here ambient noise defaults to true, while Menu and NewMenu seed it as false.
            // Whichever of them runs first on a fresh install fixes the stored value.
            PlayerPrefs.SetString("AmbientNoise", bool.TrueString);
        }
        if (!PlayerPrefs.HasKey("SoundFx"))
        {
            PlayerPrefs.SetString("SoundFx", bool.TrueString);
        }
        if (!PlayerPrefs.HasKey("ButtonsSound"))
        {
            PlayerPrefs.SetString("ButtonsSound", bool.TrueString);
        }
        if (!PlayerPrefs.HasKey("GameLanguage"))
        {
            // On first run the language flag follows the device and is true only when the system
            // language is Russian.
            PlayerPrefs.SetString("GameLanguage", (Application.systemLanguage == SystemLanguage.Russian).ToString());
        }
        Game.volume = PlayerPrefs.GetFloat("Volume");
        Game.musicEnabled = bool.Parse(PlayerPrefs.GetString("Music"));
        Game.ambientNoiseEnabled = bool.Parse(PlayerPrefs.GetString("AmbientNoise"));
        Game.soundFxEnabled = bool.Parse(PlayerPrefs.GetString("SoundFx"));
        Game.buttonsSoundEnabled = bool.Parse(PlayerPrefs.GetString("ButtonsSound"));
        Game.localized = bool.Parse(PlayerPrefs.GetString("GameLanguage"));
    }

    /// <summary>
    /// Moving and pressing both apply the slider value at once to Game, the audio source and
    /// PlayerPrefs.
    /// </summary>
    void OnSliderMove (object sender)
    {
        Game.volume = volumeSlider.barProgress;
        audioSource.volume = volumeSlider.barProgress;
        PlayerPrefs.SetFloat("Volume", Game.volume);
    }

    void OnSliderPressed (object sender)
    {
        Game.volume = volumeSlider.barProgress;
        audioSource.volume = volumeSlider.barProgress;
        PlayerPrefs.SetFloat("Volume", Game.volume);
    }

    void OnDestroy()
    {
        UnregisterEvents();
    }
}
