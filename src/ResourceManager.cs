/*
 * Loads assets from Resources and caches them by the requested path, so later requests return the
 * cached object without loading again. ClearLoadedAssets empties the cache and asks Unity to
 * unload unused assets.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ResourceManager
{
    static string defaultSearchPath = string.Empty;

    static Dictionary<string, Object> _loadedObjects = new Dictionary<string, Object>();

    public static GameObject GetGameObject(string objectPath)
    {
        Object loadedObject = GetObject<GameObject>(objectPath);

        if (loadedObject == null)
        {
            return null;
        }

        var returnObject = loadedObject as GameObject;

        if (returnObject == null)
        {
            Debug.LogWarning(objectPath + " could not be converted to a Game Object. (ResourceManager.cs)");
        }

        return returnObject;
    }

    public static T GetObject<T>(string objectPath) where T : Object
    {
        // A cached object of a different type yields null here, with no reload and no warning.
        return _loadedObjects.ContainsKey(objectPath) ? _loadedObjects[objectPath] as T : LoadObject<T>(objectPath);
    }

    static T LoadObject<T>(string objectPath) where T : Object
    {
        // The cache key leaves out this prefix and is objectPath alone.
        var resourcePath = defaultSearchPath + objectPath;

        T loadedObject = Resources.Load<T>(resourcePath);

        // Failed loads are not cached, so each later request for that path tries the load again.
        if (loadedObject == null)
        {
            Debug.LogWarning(objectPath + " could not be found. Loading failed. (ResourceManager.cs)");
        }
        else
        {
            if (_loadedObjects.ContainsKey(objectPath) == false)
            {
                _loadedObjects.Add(objectPath, loadedObject);
            }
        }

        return loadedObject;
    }

    public static void ClearLoadedAssets()
    {
        _loadedObjects.Clear();
        Resources.UnloadUnusedAssets();
    }
}
