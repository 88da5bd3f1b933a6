/*
 * Chooses the interface language on start, then immediately swaps to the menu screen.
 */
using UnityEngine;
using SmartLocalization;

public class ScreenSplash : ScreenBase
{
    [SerializeField]
    ScreenBase menuScreen;

    // Use this for initialization
    protected override void OnStart()
    {
        SetLanguage();

        // SwapScreen hides the splash right after the language is set.
        SwapScreen(menuScreen);
    }

    private void SetLanguage()
    {
        LanguageManager.SetDontDestroyOnLoad();

        // An empty string means no language was saved. The order of choice is the saved language,
        // else the device language if the localization data supports it, else en.
        string lastUserLang = PlayerPrefs.GetString(ScreenSettings.KEY_USER_LANGUAGE, string.Empty);
        if (!lastUserLang.Equals(string.Empty))
        {
            LanguageManager.Instance.ChangeLanguage(lastUserLang);
            LanguageManager.Instance.defaultLanguage = lastUserLang;
        }
        else
        {
            string deviceLang = LanguageManager.Instance.GetSupportedSystemLanguageCode();
            if (LanguageManager.Instance.IsLanguageSupported(deviceLang))
            {
                LanguageManager.Instance.ChangeLanguage(deviceLang);
                LanguageManager.Instance.defaultLanguage = deviceLang;
            }
            else
            {
                LanguageManager.Instance.ChangeLanguage("en");
                LanguageManager.Instance.defaultLanguage = "en";
            }
        }
    }
}
