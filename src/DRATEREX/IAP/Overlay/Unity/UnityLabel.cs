/*
 * Shows LabelData on a sibling Text component by copying its text and converted color, and shows
 * or hides the label by activating or deactivating its GameObject.
 */
using DRATEREX.IAP.Overlay.Data;
using DRATEREX.IAP.Overlay.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DRATEREX.IAP.Overlay.Unity
{
    public class UnityLabel : MonoBehaviour, IUILabel
    {
        private Text _text;
        
        private LabelData _labelData = new LabelData();

        public LabelData LabelData
        {
            get => _labelData;
            // Initialize must run before this setter, because it caches _text; otherwise the
            // assignment dereferences a null field.
            set
            {
                _labelData = value;
                _text.text = _labelData.Text;
                _text.color = ColorConvertor.Convert(_labelData.TextColor);
            }
        }

        public void Initialize()
        {
            _text = GetComponent<Text>();
            var snippet = GetComponent<LanguageSnippet>();
            if (snippet != null)
            {
                snippet.LocalizeText();
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
