/*
 * Null-object IAP listener: each callback forwards to the optional inner Listener when one is set
 * and otherwise does nothing, so callers can invoke it without null checks.
 */
using System.Collections.Generic;

namespace DRATEREX.IAP {
    /// <summary>
    /// Empty IAPListener
    /// </summary>
	public class IAPNullableListener : IIAPListener {

        #region Constructors

		public IAPNullableListener() {}

		#endregion Constructors

		#region Implement IIAPListener

        /// <summary>
        /// Write-only from outside; assign it to route callbacks, or leave it null to make every
        /// callback a no-op.
        /// </summary>
        public IIAPListener Listener { private get; set; }

		public void DoSetupCompleted() {
            if (Listener != null) {
                Listener.DoSetupCompleted();
            }
		}

		public void DoToggleStoreUI(bool isOpen) {
			if (Listener != null) {
				Listener.DoToggleStoreUI(isOpen);
			}
		}

		public void DoItemsRestored(List<string> ids) {
			if (Listener != null) {
				Listener.DoItemsRestored(ids);
			}
		}

		public void DoItemBought(string id) {
			if (Listener != null) {
				Listener.DoItemBought(id);
			}
		}

		#endregion
    }
}
