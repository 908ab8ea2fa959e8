/*
 * A UnityButton that, on Awake, localizes the text of the first LanguageSnippet on itself or a
 * child.
 */
using UnityEngine;

namespace DRATEREX.IAP.Overlay.Unity
{
    public class RestoreButton: UnityButton
    {
        private void Awake()
        {
            GetComponentInChildren<LanguageSnippet>().LocalizeText();
        }
    }
}
