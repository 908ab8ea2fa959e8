using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Keeps the save data as JSON in PlayerPrefs: loaded on first use, written by Save.
/// </summary>
public class SaveDataManager
{
    private const string SaveKey = "SaveData";

    // Replace, so loaded lists and queues are not appended to the defaults.
    private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

    private SaveData saveData;

    public SaveData GetSaveData()
    {
        if (saveData == null)
        {
            var json = PlayerPrefs.GetString(SaveKey, string.Empty);
            saveData = json.Length > 0 ? JsonConvert.DeserializeObject<SaveData>(json, jsonSettings) : new SaveData();
        }
        return saveData;
    }

    public void Save()
    {
        PlayerPrefs.SetString(SaveKey, JsonConvert.SerializeObject(GetSaveData()));
        PlayerPrefs.Save();
    }
}
