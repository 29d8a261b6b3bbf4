// Stand-in for Unity's AudioClip, AudioSource, AudioListener and Resources (UnityEngine): own code. There are
// no sound assets: Resources gives blank one-second clips named after their path; playing prints `sound NAME`.
using System;
using System.Collections.Generic;
using System.Reflection;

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
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // A clip is blank and one second long; another asset type gets a blank instance named after the path.
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (loaded.TryGetValue(key, out Object found) && found)
            {
                return found;
            }
            string assetName = path.Substring(path.LastIndexOf('/') + 1);
            Object asset = null;
            if (type == typeof(AudioClip) || type == typeof(Object))
            {
                asset = new AudioClip(assetName, 1f);
            }
            else if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && !type.IsAbstract
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = assetName;
            }
            loaded[key] = asset;
            return asset;
        }
    }
}
