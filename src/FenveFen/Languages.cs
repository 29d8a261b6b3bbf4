using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenveFen
{
    /// <summary>
    /// The game's language, kept in PlayerPrefs; OnLangChange is raised when it changes.
    /// </summary>
    public static class Languages
    {
        public enum Language { English, Russian }

        // The available languages and their codes.
        public static Dictionary<Language, string> languages = new Dictionary<Language, string>
        {
            { Language.English, "en" },
            { Language.Russian, "ru" }
        };

        public static event Action<Language> OnLangChange;

        public static Language GetLanguage()
        {
            return (Language)PlayerPrefs.GetInt("language", (int)Language.English);
        }

        public static void SetLanguage(Language lang)
        {
            if (lang == GetLanguage())
                return;
            PlayerPrefs.SetInt("language", (int)lang);
            PlayerPrefs.Save();
            OnLangChange?.Invoke(lang);
        }
    }
}
