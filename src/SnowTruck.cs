/*
 * Drives a snow-cleaning truck along its local z axis. It also shows street lines and a runway
 * while it is running. Restart puts the truck at its base position and starts a 20-second
 * countdown. When that runs out, Update calls Activate and moves the truck at speed until
 * positionEndZ. Activate subscribes EndOfWinter to the weather's station-change event. That
 * handler snaps the truck to the end and then waits for the field material's _BlendValue to fall
 * to about zero before hiding the lines and runway.
 */
using UnityEngine;

public class SnowTruck : MonoBehaviour
{
    public AudioClip movingSound;
    public const float DEFAULT_WAIT_TIME_SEC = 20f;

    public bool isActive;
    public bool isWeating;
    public float speed = 1f;
    public float positionEndZ = 11f;

    private Vector3 baseCleanerPosition;
    private float waitTime;
    /// <summary>
    /// True only when the truck is not driving, not waiting and has no countdown left.
    /// </summary>
    public bool IsLaneFree
    {
        get
        {
            return !this.isActive && !this.isWeating && this.waitTime <= 0;
        }
    }
    public Material fieldMaterial;
    public GameObject streetLines;
    public GameObject summerRunaway;
    /// <summary>
    /// Driving position, written to the transform each frame while active. Restart resets it to the
    /// base position.
    /// </summary>
    public Vector3 localPosition;

    private bool isDelayedDeactivate = false;

    // Use this for initialization
    void Start()
    {
        baseCleanerPosition = this.transform.localPosition;
        // Stores the base position, then parks the truck at the end until the first Restart.
        this.transform.localPosition = new Vector3(baseCleanerPosition.x, baseCleanerPosition.y, positionEndZ);
        this.Deactivate();
        this.GetComponent<AudioSource>().volume = AudioManager.instance.fxVolume;
    }

    private void Update()
    {
        // Finishes a deactivation that EndOfWinter requested, but only once the shared field blend
        // has faded to about zero.
        if (this.isDelayedDeactivate && this.fieldMaterial.GetFloat("_BlendValue") <= float.Epsilon)
        {
            this.isDelayedDeactivate = false;
            this.Deactivate();
        }

        if (this.isActive)
        {
            this.localPosition.z += this.speed * Time.deltaTime;
            this.transform.localPosition = this.localPosition;

            // Driving ends once z reaches positionEndZ. For example, from z 0 at speed 1 the drive
            // to 11 takes 11 seconds.
            this.isActive = this.localPosition.z < positionEndZ;

            if (!this.isActive)
            {
                this.isActive = false;
                // Only the audio source is disabled here; the lines and runway stay shown until
                // Deactivate runs.
                this.GetComponent<AudioSource>().enabled = false;
            }
        }
        else if (this.waitTime > 0)
        {
            this.waitTime -= Time.deltaTime;

            if (this.waitTime <= 0)
            {
                this.Activate();
            }
        }
    }

    private void Activate()
    {
        playSound(movingSound, true);
        this.transform.localPosition = this.localPosition;

        this.streetLines.SetActive(true);
        this.summerRunaway.SetActive(true);

        // Subscribes on each drive, dropping the handler of a drive that winter has not ended yet,
        // so one handler stays attached at a time.
        Game.instance.weather.OnStationChange -= this.EndOfWinter;
        Game.instance.weather.OnStationChange += this.EndOfWinter;

        this.isActive = true;
        this.isWeating = false;
        this.GetComponent<AudioSource>().enabled = true;
    }

    private void Deactivate()
    {
        stopSound();
        this.streetLines.SetActive(false);
        this.summerRunaway.SetActive(false);

        this.isActive = false;
    }

    public void Restart()
    {
        if (this.isActive)
        {
            this.Deactivate();
        }

        this.localPosition = baseCleanerPosition;
        // Update counts this down and calls Activate when it reaches zero.
        this.waitTime = DEFAULT_WAIT_TIME_SEC;
        this.isWeating = true;
    }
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


    /// <summary>
    /// Runs on the first station change after a drive starts, whatever the new station is, and then
    /// unsubscribes itself.
    /// </summary>
    private void EndOfWinter(Weather.Station station)
    {
        Game.instance.weather.OnStationChange -= this.EndOfWinter;

        var position = this.transform.localPosition;
        // Jumps to the end; the driving position follows, so a drive still running arrives there.
        this.transform.localPosition = new Vector3(position.x, position.y, positionEndZ);
        this.localPosition = this.transform.localPosition;

        this.DelayedDeactivate();
    }

    private void DelayedDeactivate()
    {
        this.isDelayedDeactivate = true;
    }
}
