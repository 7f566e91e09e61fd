using System;
using UnityEngine;

/// <summary>
/// The game's language, kept in PlayerPrefs; until one is chosen it is the system language, or
/// English when the game does not have that one. Its name is the strings table's column.
/// </summary>
public static class Languages
{
    public enum Language
    {
        English,
        French,
        Portuguese,
        Russian,
        Spanish,
        Ukrainian
    }

    const string KEY = "Language";

    public static Language GetLanguage()
    {
        Language lang;
        if (!Enum.TryParse(PlayerPrefs.GetString(KEY, Application.systemLanguage.ToString()), out lang))
            lang = Language.English;
        return lang;
    }

    public static string GetLanguageName()
    {
        return GetLanguage().ToString();
    }

    public static void SetLanguage(Language lang)
    {
        PlayerPrefs.SetString(KEY, lang.ToString());
        PlayerPrefs.Save();
    }
}
