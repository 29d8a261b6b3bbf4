/*
 * Each switch pair shares one PlayerPrefs int key through Get and Set; AudioController checks the
 * music and sounds switches before starting a clip.
 */
using UnityEngine;

namespace FenveFen
{
    /// <summary>
    /// The music, sounds and vibration switches, kept in PlayerPrefs, on by default.
    /// </summary>
    public static class GameSettings
    {
        public static bool IsMusicEnabled() { return Get("music"); }
        public static void EnableMusic(bool param) { Set("music", param); }

        public static bool IsSoundsEnabled() { return Get("sounds"); }
        public static void EnableSounds(bool param) { Set("sounds", param); }

        public static bool IsVibroEnabled() { return Get("vibro"); }
        public static void EnableVibro(bool param) { Set("vibro", param); }

        static bool Get(string key)
        {
            // Only a stored 1 reads as on, so a stored 0 or any other number means off.
            return PlayerPrefs.GetInt(key, 1) == 1;
        }

        static void Set(string key, bool param)
        {
            PlayerPrefs.SetInt(key, param ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
