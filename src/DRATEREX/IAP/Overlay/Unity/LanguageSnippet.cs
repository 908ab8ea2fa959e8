/*
 * Localizes the Text component on the same object, using its current text as the lookup key and a
 * translator created on first use.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRATEREX.IAP.Overlay.Unity
{
    public class LanguageSnippet : MonoBehaviour
    {
        private ITranslator _translator;

        public void LocalizeText()
        {
            if (_translator == null)
            {
                _translator = new UnityTranslator();
            }
            var text = GetComponent<Text>();
            // The label keeps its old text until the Then callback runs with the translated
            // string.
            _translator.GetLocalizedText(text.text).Then(localizedText =>
            {
                text.text = localizedText;
                return localizedText;
            });
        }
    }
}
