/*
 * Saves the chosen option indexes as JSON in player.ser under Unity's persistent data path and
 * reads them back. A missing or unreadable file yields an empty list.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Inklewriter.Unity;

public static class SaveLoadManager {

    public static void SavePlayer(List<int> optionIndexes)
    {
        SaveData data = new SaveData();
        // JsonUtility cannot serialize a bare list at the top level, so the list is wrapped in a
        // SaveData object.
        data.optionIndexes = optionIndexes;

        File.WriteAllText(Application.persistentDataPath + "/player.ser", JsonUtility.ToJson(data));
        Debug.Log("Progress Saved.");
    }

    public static List<int> LoadPlayer()
    {
        if (File.Exists(Application.persistentDataPath + "/player.ser"))
        {
            string json = File.ReadAllText(Application.persistentDataPath + "/player.ser");

            SaveData data = null;
            try
            {
                // Malformed JSON makes FromJson throw ArgumentException. It is swallowed, so a
                // corrupt file loads as an empty list, just like a missing one.
                data = JsonUtility.FromJson<SaveData>(json);
            }
            catch (System.ArgumentException)
            {
            }

            if (data == null || data.optionIndexes == null)
            {
                return new List<int>();
            }
            return data.optionIndexes;
        }
        else
        {
            Debug.LogError("File doesnt exist.");
            return new List<int>(); //Create blank list
        }
    }
}
