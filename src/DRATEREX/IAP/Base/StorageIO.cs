/*
 * Every path is the file name joined to Application.persistentDataPath. Write creates that folder
 * first, since File.WriteAllText does not create missing directories.
 */
using System.IO;
using UnityEngine;

namespace DRATEREX.IAP.Base
{
    /// <summary>
    /// Reads and writes text files in the application's persistent data folder.
    /// </summary>
    public class StorageIO
    {
        public bool Exists(string fileName)
        {
            return File.Exists(GetPath(fileName));
        }

        public string Read(string fileName)
        {
            // Throws if the file is missing or unreadable; StorageAction.LoadFromDisk catches that
            // and returns null.
            return File.ReadAllText(GetPath(fileName));
        }

        public void Write(string fileName, string text)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(GetPath(fileName), text);
        }

        private static string GetPath(string fileName)
        {
            return Path.Combine(Application.persistentDataPath, fileName);
        }
    }
}
