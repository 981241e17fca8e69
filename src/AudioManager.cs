/*
 * Controls game sound through one static instance that Awake sets. Start applies the current sound
 * settings through OnGameEnter. OnMenuEnter mutes every group and pauses the cronometer.
 * OnGameEnter gives each group either Game.volume or 0, depending on its own toggle, and resumes
 * the cronometer. OnGameOver stops all sources outright.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public AudioSource[] alertLanding;
    public AudioSource ambientNoise;
    public static AudioManager instance;
    public AudioSource bgMusic;
    public float fxVolume;
    public AudioSource gameFX;
    public AudioSource storm;

    void Awake() {
        instance = this;
    }

    void Start() {
        OnGameEnter();
    }

    public void OnGameOver() {
        bgMusic.Stop();
        ambientNoise.Stop();
        gameFX.Stop();
        storm.Stop();
        foreach (var source in alertLanding) {
            source.Stop();
        }
    }

    public void OnMenuEnter() {
        SetFXVolume(0f);
        SetButtonsVolume(0f);
        SetBGMusicVolume(0f);
        SetAmbientVolume(0f);
        Game.instance.cronometer.PauseTimer();
    }

    /// <summary>
    /// Each of the four groups is switched by its own flag, so for example music can play while
    /// effects stay at 0.
    /// </summary>
    public void OnGameEnter() {
        if (Game.soundFxEnabled) {
            SetFXVolume(Game.volume);
            // fxVolume keeps the effect level last applied on entering the game.
            instance.fxVolume = Game.volume;
        }
        else {
            SetFXVolume(0f);
            instance.fxVolume = 0f;
        }
        if (Game.buttonsSoundEnabled) {
            SetButtonsVolume(Game.volume);
        }
        else {
            SetButtonsVolume(0f);
        }
        if (Game.musicEnabled) {
            SetBGMusicVolume(Game.volume);
        }
        else {
            SetBGMusicVolume(0f);
        }
        if (Game.ambientNoiseEnabled) {
            SetAmbientVolume(Game.volume);
        }
        else {
            SetAmbientVolume(0f);
        }
        Game.instance.cronometer.ResumeTimer();
    }

    /// <summary>
    /// Effects include the AudioSource of every Vehicle, Airplane and SnowTruck present in the
    /// scene at the moment of the call, so objects spawned later keep their own volume. Each of
    /// them needs an AudioSource component.
    /// </summary>
    void SetFXVolume(float volume) {
        foreach (Vehicle vehicle in Object.FindSceneObjectsOfType(typeof(Vehicle))) {
            vehicle.GetComponent<AudioSource>().volume = volume;
        }
        foreach (Airplane airplane in Object.FindSceneObjectsOfType(typeof(Airplane))) {
            airplane.GetComponent<AudioSource>().volume = volume;
        }
        foreach (SnowTruck truck in Object.FindSceneObjectsOfType(typeof(SnowTruck))) {
            truck.GetComponent<AudioSource>().volume = volume;
        }

        // alertLanding must hold at least two sources; only the first two are adjusted here, while
        // OnGameOver stops them all.
        alertLanding[0].volume = volume;
        alertLanding[1].volume = volume;
        storm.volume = volume;
    }

    void SetBGMusicVolume(float volume) {
        bgMusic.volume = volume;
    }

    void SetButtonsVolume(float volume) {
        gameFX.volume = volume;
    }

    void SetAmbientVolume(float volume) {
        ambientNoise.volume = volume;
    }
}
