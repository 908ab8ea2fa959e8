using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DRATEREX.Base.Language
{
    /// <summary>
    /// Module texts in the system language, read from the module's resource "Language/{moduleKey}".
    /// </summary>
    public class DPBaseLanguageManager
    {
        private static DPBaseLanguageManager instance;

        // Module key -> English text -> translated text.
        private readonly Dictionary<string, Dictionary<string, string>> moduleTexts = new Dictionary<string, Dictionary<string, string>>();

        public static DPBaseLanguageManager Instance => instance ?? (instance = new DPBaseLanguageManager());

        /// <summary>
        /// Loads the module's texts over the next frame, then calls onLoaded.
        /// </summary>
        public void LoadModuleLanguage(string moduleKey, Action onLoaded)
        {
            new DPBaseTask(LoadTexts(moduleKey, onLoaded), true);
        }

        private IEnumerator LoadTexts(string moduleKey, Action onLoaded)
        {
            var request = Resources.LoadAsync("Language/" + moduleKey);
            yield return request;

            var texts = new Dictionary<string, string>();
            if (request.asset != null)
            {
                var language = Application.systemLanguage.ToString();
                foreach (var entry in JsonUtility.FromJson<LanguageData>(request.asset.ToString()).texts)
                {
                    if (entry.language == language) texts[entry.english] = entry.text;
                }
            }
            moduleTexts[moduleKey] = texts;
            onLoaded();
        }

        /// <summary>
        /// The loaded translation of the English text, or the English text itself.
        /// </summary>
        public string GetModuleLocalizedText(string moduleKey, string englishText, bool logMissing)
        {
            if (moduleTexts.TryGetValue(moduleKey, out var texts) && texts.TryGetValue(englishText, out var text)) return text;
            if (logMissing) DPLogger.Log(nameof(DPBaseLanguageManager), "No " + moduleKey + " text for: " + englishText);
            return englishText;
        }

        [Serializable]
        private class LanguageData
        {
            public LanguageText[] texts;
        }

        [Serializable]
        private class LanguageText
        {
            public string language;
            public string english;
            public string text;
        }
    }
}
