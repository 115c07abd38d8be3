/*
 * Keeps the current level number under the PlayerPrefs key "Level". A missing key counts as level
 * 1, and every write is saved to disk at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class ProgressManager
{
    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static void NextLevel()
    {
        // Because a missing key counts as level 1, the first call stores 1 rather than 2; with 3
        // stored, the next call stores 4.
        if (!PlayerPrefs.HasKey("Level"))
            PlayerPrefs.SetInt("Level", 1);
        else
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        Save();
    }

    public static int GetLevel()
    {
        if (!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetInt("Level", 1);
            Save();
            return 1;
        }
        else
            return PlayerPrefs.GetInt("Level");
    }
    public static void SetLevel(int level)
    {
        PlayerPrefs.SetInt("Level", level);
        Save();
    }
}
