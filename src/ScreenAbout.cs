/*
 * Refills the game name and the localized version label from Common each time the screen is shown,
 * so the text follows the current language.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ScreenAbout : ScreenBase
{
    [SerializeField]
    Text gameNameText;
    [SerializeField]
    Text versionText;

    // Use this for initialization
    protected override void OnShow()
    {
        if (gameNameText != null)
        {
            gameNameText.text = Common.ProductName;
        }

        versionText.text = LanguageManager.Instance.GetTextValue("settings.about.version") + ": " + Common.BundleVersion;
    }

}
