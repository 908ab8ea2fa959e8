using System;
using DRATEREX.IAP.Overlay.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DRATEREX.IAP.Overlay.Unity
{
    /// <summary>
    /// A click on the Button of this object calls the Click handler set last.
    /// </summary>
    public class UnityButton : MonoBehaviour, IUIButton
    {
        private Action _click;
        private bool _listening;

        public Action Click
        {
            set
            {
                _click = value;
                if (_listening) return;
                GetComponent<Button>().onClick.AddListener(OnButtonClicked);
                _listening = true;
            }
        }

        private void OnButtonClicked()
        {
            _click?.Invoke();
        }
    }
}
