/*
 * Runs a snow particle storm with sound. Awake fetches the particle emitter, and Start then sets
 * the default wind, speed, intensity and flake size through the properties, with emission still
 * off. StartSnowing plays looping audio, fades emission up over 10 seconds and slides the object
 * in from upwind. StopSnowing stops the audio and fades emission down. The snowing field holds the
 * running fade, so a new start or stop can cancel the old one. A wind direction change eases the
 * emitter's world velocity toward the new heading over 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class SnowStorm : MonoBehaviour
{

    /// <summary>
    /// Unit x and z steps for each WindDirection, indexed by its order in the enum. For example,
    /// South gives (0, -1) and None gives (0, 0).
    /// </summary>
    private readonly int[] hValues = new int[] { 0, 0, 1, -1, 1, -1, 1, -1, 0 };
    private readonly int[] vValues = new int[] { 1, -1, 0, 0, 1, 1, -1, -1, 0 };
    private float _stormIntensity;
    private float _stormSize;
    private WindDirection _windDirection;
    private float _windVelocity;
    private ParticleEmitter emitter;
    private Coroutine snowing;
    public enum WindDirection
    {
        North,
        South,
        East,
        West,
        NorthEast,
        NorthWest,
        SouthEast,
        SouthWest,
        None
    }
    public WindDirection windDirection
    {
        get { return _windDirection; }
        set
        {
            _windDirection = value;
            var horizontalValue = hValues[(int)value];
            var verticalValue = vValues[(int)value];

            var direction = new Vector3(horizontalValue, 0, verticalValue);
            // Eases over 10 s to the direction at windVelocity, whenever windVelocity is set.
            StartCoroutine(ChangeWindDirection(direction));
        }
    }

    public float windVelocity
    {
        get { return _windVelocity; }
        set
        {
            _windVelocity = value;
            // Keeps the current heading and rescales it to the new speed. A zero velocity stays
            // zero.
            emitter.worldVelocity = emitter.worldVelocity.normalized;
            emitter.worldVelocity *= value;
        }
    }

    public float stormIntensity
    {
        get { return _stormIntensity; }
        set
        {
            _stormIntensity = value;
            // Emission varies between 80% and 100% of the intensity. For example, 100 gives a
            // range of 80 to 100.
            emitter.minEmission = value * 0.8F;
            emitter.maxEmission = value;
        }
    }

    public float stormSize
    {
        get { return _stormSize; }
        set
        {
            _stormSize = value;
            // Flake size varies between 35% and 100% of the value.
            emitter.minSize = value * 0.35F;
            emitter.maxSize = value;
        }
    }
    public AudioClip stormAudio;



    /// <summary>
    /// With loop set, the clip is assigned, set to repeat and played. Otherwise it is played once
    /// alongside whatever is already playing.
    /// </summary>
    public void playSound(AudioClip soundClip, bool loop)
    {
        if (soundClip != null)
        {
            GetComponent<AudioSource>().clip = soundClip;
            if (loop)
            {
                GetComponent<AudioSource>().loop = loop;
                GetComponent<AudioSource>().Play();
            }
            else GetComponent<AudioSource>().PlayOneShot(soundClip);
        }
    }

    public void stopSound()
    {
        GetComponent<AudioSource>().Stop();
    }

    void Awake()
    {
        // Fetched in Awake because the property setters that Start calls need the emitter.
        emitter = gameObject.GetComponent<ParticleEmitter>();
    }

    void Start()
    {
        windDirection = WindDirection.South;
        // Set after the direction, so the eased wind coroutine, which reads _windVelocity each
        // frame, heads for 0.1.
        windVelocity = 0.1F;
        stormIntensity = 100;
        stormSize = 0.6F;
        emitter.emit = false;
    }

    public void StartSnowing()
    {
        playSound(stormAudio, true);
        // A fade still running from an earlier start or stop is stopped first.
        if (snowing != null) StopCoroutine(snowing);
        snowing = StartCoroutine(ChangeSnowing(false));
        var horizontalValue = hValues[(int)windDirection];
        var verticalValue = vValues[(int)windDirection];
        var direction = new Vector3(horizontalValue, 0, verticalValue);
        // The start point is 20 units against the wind from the world origin. For example, South
        // gives (0, 0, 20).
        direction = -direction.normalized * 20;
        StartCoroutine(MoveEmitter(direction,transform.position,10));
    }

    public void StopSnowing()
    {
        stopSound();
        if (snowing != null) StopCoroutine(snowing);
        snowing = StartCoroutine(ChangeSnowing(true));
    }

    IEnumerator MoveEmitter(Vector3 initialPos,Vector3 finalPos, float time)
    {
        var timer = 0.0f;
        while(timer <= time)
        {
            timer += Time.deltaTime;
            transform.position = Vector3.Lerp(initialPos, finalPos, timer / time);
            yield return 0;
        }
        transform.position = finalPos;
    }

    IEnumerator ChangeSnowing(bool willStop)
    {
        if (!emitter.emit && !willStop)
        {
            emitter.emit = true;
        }
        // Stopping fades down from the stored stormIntensity rather than the current emission.
        var initialIntensity = willStop ? stormIntensity:0f;
        var finalIntensity = willStop ? 0:stormIntensity;
        var time = 0.0f;
        
        while (time <= 10)
        {
            time += Time.deltaTime;
            var intensity = Mathf.Lerp(initialIntensity, finalIntensity, time / 10);
            emitter.minEmission = intensity * 0.8F;
            emitter.maxEmission = intensity;
            yield return 0;
        }
        emitter.minEmission = finalIntensity * 0.8F;
        emitter.maxEmission = finalIntensity;

        // Emission is switched off only after the fade has reached zero, so the last particles
        // thin out first.
        if (emitter.emit && willStop)
        {
            emitter.emit = false;
        }
    }

    IEnumerator ChangeWindDirection(Vector3 direction)
    {
        var time = 0.0f;
        while (time <= 10)
        {
            time += Time.deltaTime;
            // Lerps from the current velocity with a growing fraction, so the change is fast at
            // first and ends at the target once time passes 10.
            emitter.worldVelocity = Vector3.Lerp(emitter.worldVelocity, direction.normalized * _windVelocity, time / 10);
            yield return 0;
        }
        emitter.worldVelocity = direction.normalized * _windVelocity;
    }
}
