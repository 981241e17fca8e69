/*
 * Sets the difficulty from one of three buttons, then starts a new game. It resets Stats, destroys
 * any existing "Game" object, clears Node.allTargetNodes and restores normal time scale. It then
 * marks the game started and playing and loads "GameLoader". Handlers are attached in Start and
 * removed in OnDestroy.
 */
using UnityEngine;

public class NewGameMenu : MonoBehaviour 
{
	public  UIButton    expertButton;
    public  UIButton    noviceButton;
    public  UIButton    professionalButton;

	// Use this for initialization
	void Start () 
    {
	    RegisterEvents();
	}

	void RegisterEvents()
	{
		noviceButton.onClicked += OnNovice;
        professionalButton.onClicked += OnProfessional;
        expertButton.onClicked += OnExpert;
	}

	void UnregisterEvents()
	{
		noviceButton.onClicked -= OnNovice;
        professionalButton.onClicked -= OnProfessional;
        expertButton.onClicked -= OnExpert;
	}

	void OnNovice(object sender)
	{
	    Game.gameLevel = Game.Level.easy;
        StartGame();
	}

    void OnProfessional(object sender)
    {
        Game.gameLevel = Game.Level.medium;
        StartGame();
    }

    void OnExpert(object sender)
    {
        Game.gameLevel = Game.Level.hard;
        StartGame();
    }

    void StartGame()
    {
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
        // Unlike Menu.StartGame, this path also sets Game.started.
        Game.started = true;
        Game.isPlaying = true;
        Game.finishedGame = false;
        Application.LoadLevel("GameLoader");
    }

    void OnDestroy()
    {
        UnregisterEvents();
    }
}
