// Part of the Unity engine stand-in: audio types kept as plain data; no sound is played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        // A stand-in clip has no length, so only a looping source keeps playing.
        public bool isPlaying
        {
            get { return playing && loop; }
        }

        public void Play()
        {
            playing = true;
        }

    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }
}
