/*
 * Loads save data on first use of the class; Reset deletes all PlayerPrefs and then loads again.
 */
using UnityEngine;

public static class SaveData
{
    static SaveData()
    {
        Load();
    }

    static void Load()
    {
    }

    public static void Reset()
    {
        PlayerPrefs.DeleteAll();
        Load();
    }
}
