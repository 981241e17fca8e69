// Stand-in for the Unity engine: silent audio sources, clips and listener that only keep their state.
namespace UnityEngine {
    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        bool playing;

        public bool isPlaying => playing && enabled && gameObject.activeInHierarchy;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }

    public class AudioListener : Behaviour { }
}
