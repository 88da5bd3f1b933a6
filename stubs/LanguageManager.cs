// Replacement for SmartLocalization's LanguageManager: a singleton behaviour that reads the game's
// language tables, Localization/CODE.txt (key=value lines, shipped in src/ and copied beside the program).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager : MonoBehaviour
    {
        private static LanguageManager instance;

        private Dictionary<string, string> texts = new Dictionary<string, string>();

        public string defaultLanguage = "en";

        /// <summary>
        /// Made on first use, and again after a new scene dropped it, with the default language loaded.
        /// </summary>
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null || !instance.gameObject.activeSelf)
                {
                    instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
                    instance.ChangeLanguage(instance.defaultLanguage);
                }
                return instance;
            }
        }

        public static void SetDontDestroyOnLoad()
        {
            DontDestroyOnLoad(Instance.gameObject);
        }

        /// <summary>
        /// Null for a key that the current table lacks.
        /// </summary>
        public string GetTextValue(string key)
        {
            return texts.TryGetValue(key, out string text) ? text : null;
        }

        /// <summary>
        /// An unsupported code leaves the current language.
        /// </summary>
        public void ChangeLanguage(string code)
        {
            if (IsLanguageSupported(code))
            {
                texts = File.ReadAllLines(Table(code)).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
            }
        }

        public bool IsLanguageSupported(string code)
        {
            return File.Exists(Table(code));
        }

        /// <summary>
        /// The device's language, from the machine's culture.
        /// </summary>
        public string GetSupportedSystemLanguageCode()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        private static string Table(string code)
        {
            return Path.Combine(AppContext.BaseDirectory, "Localization", code + ".txt");
        }
    }
}
