/*
 * Builds the main menu by instantiating a screen prefab from Resources, chosen by the game state.
 * It seeds any missing audio preferences and loads them into Game, then routes Button2 presses to
 * screen changes or to a new game. ShowScreen swaps the object held in currentScreen. The level
 * buttons are looked up in the level-select prefab at runtime. StartGame resets Stats, clears the
 * old Game object and the target nodes, and loads the GameLoader level.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public Button2 aboutButton;
    public Button2 continueButton;
    private GameObject currentScreen;
    public Button2 expertLevelButton;
    public Button2 highScoresButton;
    public Button2 newGameButton;
    public Button2 noviceLevelButton;
    public Button2 professionalLevelButton;
    public Button2 settingsButton;

    private void Start()
    {
        if (currentScreen != null)
        {
            Destroy(currentScreen);
        }
        // Continue stays enabled only while a game is in progress. The paused and finished
        // branches use the Game.deviceSuffix prefix and destroy the Director object, while the
        // fallback and ShowScreen use the fixed "iPad_" prefix.
        if (Game.isPlaying)
        {
            currentScreen = Instantiate(Resources.Load("Menu/" + Game.deviceSuffix + "Main")) as GameObject;
            currentScreen.transform.parent = transform;
            Destroy(GameObject.Find("Director"));
        }
        else if (Game.finishedGame)
        {
            currentScreen = Instantiate(Resources.Load("Menu/" + Game.deviceSuffix + "GameOver")) as GameObject;
            currentScreen.transform.parent = transform;
            continueButton.Disable();
            Destroy(GameObject.Find("Director"));
        }
        else
        {
            currentScreen = Instantiate(Resources.Load("Menu/iPad_Main")) as GameObject;
            currentScreen.transform.parent = transform;
            continueButton.Disable();
        }
        // Defaults are written only for missing keys, so saved choices survive. Volume defaults to
        // 1, ambient noise to off and the rest to on. The bool.Parse calls below throw if a stored
        // value is not a boolean string.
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
        GetComponent<AudioSource>().volume = Game.volume;
        GetComponent<AudioSource>().enabled = Game.musicEnabled;
    }

    /// <summary>
    /// Matches the pressed button by reference against each field. Level buttons are only assigned
    /// after ShowLevelSelect, so they cannot match before that.
    /// </summary>
    private void OnButtonUp(Button2 button)
    {
        if (button == continueButton)
        {
            // Time scale is set back to 1 so game time runs again before the menu object is
            // destroyed.
            Time.timeScale = 1f;
            AudioManager.instance.OnGameEnter();
            Destroy(gameObject);
        }
        else if (button == newGameButton)
        {
            ShowLevelSelect();
        }
        else if (button == highScoresButton)
        {
            ShowScreen("HighScores");
        }
        else if (button == settingsButton)
        {
            ShowScreen("Settings");
        }
        else if (button == aboutButton)
        {
            ShowScreen("About");
        }
        else if (button == noviceLevelButton)
        {
            Game.gameLevel = Game.Level.easy;
            StartGame();
        }
        else if (button == professionalLevelButton)
        {
            Game.gameLevel = Game.Level.medium;
            StartGame();
        }
        else if (button == expertLevelButton)
        {
            Game.gameLevel = Game.Level.hard;
            StartGame();
        }
    }

    private void ShowScreen(string screen)
    {
        // Loads "Menu/iPad_" plus the name, for example "Menu/iPad_Settings". The new screen is
        // instantiated first, then replaces the old one in currentScreen and is parented under
        // this menu.
        GameObject newScreen = Instantiate(Resources.Load("Menu/iPad_" + screen)) as GameObject;
        Destroy(currentScreen);
        currentScreen = newScreen;
        currentScreen.transform.parent = transform;
    }

    private void ShowLevelSelect()
    {
        if (currentScreen != null)
        {
            Destroy(currentScreen);
        }
        // The level-select prefab is neither parented here nor stored in currentScreen. Only the
        // Navigator child is hidden while it is in use.
        transform.FindChild("Navigator").gameObject.SetActive(false);
        GameObject levelSelect = Instantiate(Resources.Load("Menu/iPad_LevelSelect")) as GameObject;
        // Each level-button field is replaced with the button found in the new prefab, and its
        // receiver is set to this GameObject, whose OnButtonUp compares against these fields.
        noviceLevelButton = levelSelect.transform.FindChild("NoviceLevelButton").GetComponent<Button2>();
        noviceLevelButton.receiver = gameObject;
        professionalLevelButton = levelSelect.transform.FindChild("ProfessionalLevelButton").GetComponent<Button2>();
        professionalLevelButton.receiver = gameObject;
        expertLevelButton = levelSelect.transform.FindChild("ExpertLevelButton").GetComponent<Button2>();
        expertLevelButton.receiver = gameObject;
    }

    private void StartGame()
    {
        // Sets the flags before loading so that the next menu Start treats the game as in progress
        // and keeps continue enabled.
        Stats.Reset();
        var game = GameObject.Find("Game");
        if (game != null)
        {
            Destroy(game);
        }
        if (Node.allTargetNodes != null)
        {
            Node.allTargetNodes = null;
        }
        Time.timeScale = 1f;
        Game.isPlaying = true;
        Game.finishedGame = false;
        Application.LoadLevel("GameLoader");
    }

    private void OnDestroy()
    {
        // Frees assets that no menu screen references any more once the menu is gone.
        Resources.UnloadUnusedAssets();
    }
}
