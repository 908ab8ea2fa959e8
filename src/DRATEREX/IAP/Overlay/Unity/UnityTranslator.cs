/*
 * Hands out promises of localized text for the DPIAP language module and loads that module on the
 * first request. Requests made before loading finishes are queued by their English text and
 * resolved together in the load callback. Once the module has loaded, each request resolves at
 * once.
 */
using System.Collections.Generic;
using DRATEREX.Base.Language;
using DRATEREX.IAP.Promises;
using JetBrains.Annotations;

namespace DRATEREX.IAP.Overlay.Unity
{
    [UsedImplicitly]
    public class UnityTranslator : ITranslator
    {
        private readonly Dictionary<string, Promise<string>> _waitingPromises = new Dictionary<string, Promise<string>>();

        private bool _loadingModule;
        private bool _languageLoaded;

        public IPromise<string> GetLocalizedText(string englishText)
        {
            var promise = new Promise<string>();

            if (_languageLoaded)
            {
                ResolvePromise(promise, englishText);
                return promise;
            }

            // Repeated requests for the same text while loading share one pending promise, so the
            // newly created one is dropped.
            if (_waitingPromises.TryGetValue(englishText, out var waitingPromise)) return waitingPromise;

            _waitingPromises.Add(englishText, promise);

            // The module load starts only once, and later requests just join the queue.
            if (_loadingModule) return promise;

            DPBaseLanguageManager.Instance.LoadModuleLanguage("DPIAP", HandleOnModuleLanguageLoaded);
            _loadingModule = true;

            return promise;
        }

        private void HandleOnModuleLanguageLoaded()
        {
            _languageLoaded = true;

            foreach (var keyValuePair in _waitingPromises)
                ResolvePromise(keyValuePair.Value, keyValuePair.Key);

            // Clearing the queue is safe here because every queued promise was resolved in the
            // loop above.
            _waitingPromises.Clear();
        }

        private static void ResolvePromise(IPendingPromise<string> promise, string englishText) =>
            promise.Resolve(DPBaseLanguageManager.Instance.GetModuleLocalizedText("DPIAP", englishText, false));
    }
}
