/*
 * Keeps test mode state in PlayerPrefs. The constructor loads it, turns it on when the global
 * force switch is set, and resets the tier to Production whenever test mode is off. Each setter
 * changes one field through the setter interface and saves at once. Saving turns the data into
 * JSON, XORs its UTF-8 bytes with the product name and stores the result as Base64 under a key
 * scrambled the same way; loading reverses those steps.
 */
using UnityEngine;

namespace DRATEREX.Base.TestMode.Services {
    public class DPBaseTestModeDataManager {
        DPBaseTestModeData data;
        const string PrefsStoringKey = "TestModeData";

        public DPBaseTestModeDataManager() {
            data = LoadData();
            // DPBase.Instance and its runtime core data must exist before construction; a forced
            // enable is saved immediately.
            if (!data.IsTestModeEnabled && DPBase.Instance.RuntimeCoreData.baseInformationData.forceTestModeOn) {
                SetIsEnabled(true);
            }

            // This also covers a first run with nothing saved, so an earlier tier choice never
            // survives while test mode is off.
            if (!data.IsTestModeEnabled) {
                SetTierType(DPBaseTestModeTierType.Production);
            }
        }

        public DPBaseTestModeData Data => data;

        public void SetIsEnabled(bool isEnabled) {
            ((IDPBaseTestModeDataSetter)data).IsTestModeEnabled = isEnabled;
            SaveData(data);
        }

        public void SetTierType(DPBaseTestModeTierType tierType) {
            ((IDPBaseTestModeDataSetter)data).TestModeTierType = tierType;
            SaveData(data);
        }

        DPBaseTestModeData LoadData() {
            DPBaseTestModeData testModeData = new DPBaseTestModeData();
            // The storage key depends on the product name, so renaming the product leaves earlier
            // saved data unread.
            string key = XORencrypt(PrefsStoringKey, Application.productName);
            if (PlayerPrefs.HasKey(key)) {
                string jsonStringRaw = PlayerPrefs.GetString(key);
                string jsonStringDecrypted = XORdecrypt(jsonStringRaw, Application.productName);
                JsonUtility.FromJsonOverwrite(jsonStringDecrypted, testModeData);
            }

            return testModeData;
        }

        void SaveData(DPBaseTestModeData testModeData) {
            string key = XORencrypt(PrefsStoringKey, Application.productName);
            string jsonStringRaw = JsonUtility.ToJson(testModeData);
            string jsonStringEncrypted = XORencrypt(jsonStringRaw, Application.productName);
            PlayerPrefs.SetString(key, jsonStringEncrypted);
            PlayerPrefs.Save();
        }

        public static string XORencrypt(string text, string key) {
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(text);
            byte[] outputBytes = new byte[inputBytes.Length];

            for (int i = 0; i < inputBytes.Length; i++)
                outputBytes[i] = (byte)(inputBytes[i] ^ key[i % key.Length]);

            return System.Convert.ToBase64String(outputBytes);
        }

        public static string XORdecrypt(string text, string key) {
            byte[] inputBytes = System.Convert.FromBase64String(text);
            byte[] outputBytes = new byte[inputBytes.Length];

            for (int i = 0; i < inputBytes.Length; i++)
                outputBytes[i] = (byte)(inputBytes[i] ^ key[i % key.Length]);

            return System.Text.Encoding.UTF8.GetString(outputBytes);
        }
    }
}
