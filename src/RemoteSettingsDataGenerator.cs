using UnityEngine;

public static class RemoteSettingsDataGenerator
{
    /// <summary>
    /// Serializes data to JSON and stores it in PlayerPrefs under key, the form remote settings
    /// deliver it in. The JSON is also logged so it can be copied to the remote settings dashboard.
    /// </summary>
    public static void GenerateRemoteSettingsData(object data, string key)
    {
        string json = JsonUtility.ToJson(data);
        PlayerPrefs.SetString(key, json);
        PlayerPrefs.Save();
        Debug.Log("Remote settings " + key + " : " + json);
    }
}
