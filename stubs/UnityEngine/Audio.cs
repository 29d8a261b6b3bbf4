// Stand-in for Unity's AudioClip, AudioSource, AudioListener and Resources (UnityEngine): own code. There are
// no sound assets: Resources gives blank one-second clips named after their path; playing prints `sound NAME`.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip(string clipName, float seconds)
        {
            name = clipName;
            length = seconds;
        }

        public float length { get; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        float elapsed;

        // Playing until the clip's length has passed in unscaled time (not counting AudioListener.pause).
        public bool isPlaying => playing && clip != null && (loop || elapsed < clip.length);

        public void Play()
        {
            if (clip == null || !gameObject.activeInHierarchy || !enabled)
            {
                return;
            }
            playing = true;
            elapsed = 0;
            Host.Emit("sound", clip.name + (loop ? " loop" : ""));
        }

        public void Stop() => playing = false;

        void Update()
        {
            if (playing && !AudioListener.pause)
            {
                elapsed += Time.unscaledDeltaTime;
            }
        }

        void OnDisable() => playing = false;
    }

    public static class Resources
    {
        static readonly Dictionary<string, AudioClip> loaded = new Dictionary<string, AudioClip>();

        // Only clips are loaded: each is blank and one second long, named after the last part of its path.
        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out AudioClip clip))
            {
                clip = new AudioClip(path.Substring(path.LastIndexOf('/') + 1), 1f);
                loaded[path] = clip;
            }
            return clip as T;
        }
    }
}
