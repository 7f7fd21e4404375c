// Stand-in for UnityEngine.AudioSource: state only, no sound. Play makes isPlaying true until Stop or
// Pause; PlayOneShot plays over the source and leaves its state as it is.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool mute;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = clip != null; }

        public void Stop() { playing = false; }

        public void Pause() { playing = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
