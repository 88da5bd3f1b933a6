/*
 * Adds nothing of its own; navigation, music and the fade-in come entirely from ScreenBase.
 */
using SmartLocalization;
using UnityEngine;

public class ScreenMainMenu : ScreenBase
{

}
