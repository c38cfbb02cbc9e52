using UnityEngine;

/// <summary>
/// State shared across scenes, and the saved progress and settings read from PlayerPrefs.
/// </summary>
public static class Constants
{
    public enum WORLDS { Forest, Castle };

    public static WORLDS selectedWorld = WORLDS.Forest;
    public static int SELECTED_LEVEL;
    public static bool isGameOver;
    public static int savingNumber;
    public static int adsCounter;
    public static bool isSessonStart;

    public static int GetSavedCoins()
    {
        return PlayerPrefs.GetInt("totalSavedCoins");
    }

    // null when no level has been cleared yet.
    public static string GetLastSavedLevel()
    {
        return PlayerPrefs.GetString("lastLevelSaved", null);
    }

    // A level's stars are stored under the level's number; empty when it was never cleared.
    public static string GetSavedLevel(string level)
    {
        return PlayerPrefs.GetString(level, string.Empty);
    }

    public static void SaveLevel(string level, string stars)
    {
        PlayerPrefs.SetString(level, stars);
    }

    public static string GetSelectedSkin()
    {
        return PlayerPrefs.GetString("selectedSkin", "YoungBuck");
    }

    // "1" is the pistol, which every player has.
    public static string GetSelectedWeapon()
    {
        return PlayerPrefs.GetString("weapenSelected", "1");
    }

    // How many weapons the player owns beside the pistol.
    public static int GetWeaponNumber()
    {
        return PlayerPrefs.GetInt("weaponNumber");
    }

    public static bool CheckTutorialPref(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static bool isTutotrialComplete()
    {
        return CheckTutorialPref("tutorialCompletePref");
    }

    public static bool CanPlaySound()
    {
        return PlayerPrefs.GetInt("soundPref", 1) == 1;
    }

    public static bool CanPlayMusic()
    {
        return PlayerPrefs.GetInt("musicPref", 1) == 1;
    }

    public static float GetSoundFxVolume()
    {
        return PlayerPrefs.GetFloat("soundFxVolume", 1);
    }

    public static float GetMusicVolume()
    {
        return PlayerPrefs.GetFloat("musicVolume", 1);
    }
}
