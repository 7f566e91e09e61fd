/*
 * Provides a global difficulty value and a level number stored in PlayerPrefs under "Level", where
 * a missing key counts as level 1. Every method that writes the level also calls PlayerPrefs.Save
 * so the value reaches disk right away.
 */
using UnityEngine;
public static class LevelDifficultStateManager
{
    public static DifficultStates DifficultState = DifficultStates.none;
}
public static class ProgressManager
{
    public static void Save()
    {
        PlayerPrefs.Save();
    }
    public static void NextLevel()
    {
        // With no stored key, the first call stores 1, the same value GetLevel reports by default,
        // rather than 2.
        if (!PlayerPrefs.HasKey("Level")) {
            PlayerPrefs.SetInt("Level", 1);
        } else {
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        }
        Save();
    }
    public static int GetLevel()
    {
        // Reading the level for the first time also writes and saves the default of 1.
        if (!PlayerPrefs.HasKey("Level")) {
            PlayerPrefs.SetInt("Level", 1);
            Save();
            return 1;
        } else {
            return PlayerPrefs.GetInt("Level");
        }
    }
    public static void SetLevel(int level)
    {
        if (!PlayerPrefs.HasKey("Level")) {
            PlayerPrefs.SetInt("Level", level);
        } else {
            PlayerPrefs.SetInt("Level", level);
        }
        Save();
    }
}
