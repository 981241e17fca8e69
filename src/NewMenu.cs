/*
 * In Awake it may change the states controller's default state. Start hooks the five buttons,
 * loads the audio settings into Game with defaults, and enables continue only while a game is in
 * progress. The other buttons switch the controller to named states; continue destroys the whole
 * UI manager to return to the game.
 */
using UnityEngine;

public class NewMenu : UIController
{ 
	public	UIButton		aboutButton;
	UILayer	   				activeLayer;
	public	UIButton		continueButton;
	public	UIStatesController	controller;
	public	UIButton		hightScoresButton;
	public    UIManager   manager;
	public	UIButton		newButton;
	public	UIButton		settingsButton;

	void Awake()
	{
		// Set in Awake, ahead of any Start call, so that a finished game opens on state 5 instead
		// of the controller's configured default.
		if (Game.finishedGame)
		    controller.defaultStateIndex = 5;
	}

    void Start()
    {
        RegisterEvents();
	    LoadSettings();
	    if (Game.isPlaying)
	    {
	        // Unity expects a single active AudioListener, and this one is switched off whenever a
	        // game is in progress.
	        gameObject.GetComponent<AudioListener>().enabled = false;
	    }
	    continueButton.disable = !Game.isPlaying;
    }

    void RegisterEvents()
    {
        continueButton.onClicked += OnContinue;
        newButton.onClicked += OnNewGame;
        hightScoresButton.onClicked += OnHighScore;
        settingsButton.onClicked += OnSettings;
        aboutButton.onClicked += OnAbout;
    }

	/// <summary>
	/// Uses the same defaults as Menu.Start: missing keys are seeded with ambient noise off and the
	/// others on, then parsed into Game. No AudioSource is touched here.
	/// </summary>
	private void LoadSettings()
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
        Game.volume = PlayerPrefs.GetFloat("Volume");
        Game.musicEnabled = bool.Parse(PlayerPrefs.GetString("Music"));
        Game.ambientNoiseEnabled = bool.Parse(PlayerPrefs.GetString("AmbientNoise"));
        Game.soundFxEnabled = bool.Parse(PlayerPrefs.GetString("SoundFx"));
        Game.buttonsSoundEnabled = bool.Parse(PlayerPrefs.GetString("ButtonsSound"));
    }
    
    void UnregisterEvents()
    {
        continueButton.onClicked -= OnContinue;
        newButton.onClicked -= OnNewGame;
        hightScoresButton.onClicked -= OnHighScore;
        settingsButton.onClicked -= OnSettings;
        aboutButton.onClicked -= OnAbout;
    }

	void OnContinue (object sender)
	{
		// The handler can fire while the button is disabled, so the state is checked before
		// resuming time and destroying the manager. Assets are unloaded either way.
		if (continueButton.state != UIButton.State.Disabled)
		{
		    Time.timeScale = 1f;
            AudioManager.instance.OnGameEnter();
            Destroy(manager.gameObject);
		}
		Resources.UnloadUnusedAssets();
    }
    
    void OnNewGame (object sender)
    {
        // Each menu handler shows a named controller state, then unloads assets that are no longer
        // referenced.
        controller.Show("NewGame");
        Resources.UnloadUnusedAssets();
    }

    void OnSettings (object sender)
    {
        controller.Show("Settings");
        Resources.UnloadUnusedAssets();
    }
    
    void OnHighScore (object sender) 
    {
        controller.Show("HighScores");
        Resources.UnloadUnusedAssets();
    }

    void OnAbout (object sender) 
    {
        controller.Show("About");
        Resources.UnloadUnusedAssets();
    }
    
    void OnDestroy()
    {
        UnregisterEvents();
    }	
}
