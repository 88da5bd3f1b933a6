/*
 * Lets the player switch music, sounds and language. The audio toggles flip the persisted
 * ScriptAudio flags and redraw their localized labels. A language choice is applied at once and
 * saved for ScreenSplash to restore on the next start.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ScreenSettings : ScreenBase
{

    /// <summary>
    /// Shared with ScreenSplash, which reads this PlayerPrefs key to restore the chosen language.
    /// </summary>
    public const string KEY_USER_LANGUAGE = "user_lang";

    [SerializeField]
    Text musicText;
    [SerializeField]
    Text soundsText;


    protected override void OnShow()
    {
        RefreshMusicText();
        RefreshSoundsText();
    }

    public void ToggleMusic()
    {
        ScriptAudio.isMusic = !ScriptAudio.isMusic;

        RefreshMusicText();
    }

    private void RefreshMusicText()
    {
        musicText.text = LanguageManager.Instance.GetTextValue("settings.music") + " " + 
            (ScriptAudio.isMusic ? LanguageManager.Instance.GetTextValue("settings.on") : LanguageManager.Instance.GetTextValue("settings.off"));
    }

    public void ToggleSounds()
    {
        ScriptAudio.isSounds = !ScriptAudio.isSounds;

        RefreshSoundsText();
    }

    private void RefreshSoundsText()
    {
        soundsText.text = LanguageManager.Instance.GetTextValue("settings.sounds") + " " +
            (ScriptAudio.isSounds ? LanguageManager.Instance.GetTextValue("settings.on") : LanguageManager.Instance.GetTextValue("settings.off"));
    }

    public void ChangeLanguage(string lang)
    {
        // Both the default and the current language are set, matching how ScreenSplash restores
        // it.
        LanguageManager.Instance.defaultLanguage = lang;
        LanguageManager.Instance.ChangeLanguage(lang);

        PlayerPrefs.SetString(KEY_USER_LANGUAGE, lang);
    }
}
