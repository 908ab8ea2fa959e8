using System;
using System.Linq;
using UnityEngine;

namespace DRATEREX.IAP.Overlay.Data {

		/// <summary>
		/// Holds information about the backend data needed for the helper
		/// Every field in this class is epxorted as JSON
		/// Make sure to never rename any field of this class and if you do so, make sure to adapt your backend according to the changes
		/// </summary>
		[Serializable]
		public class IAPBackendData {

			public int BackendVersion;

			/// <summary>
			/// Field names are serialized as they stand; renaming any of them requires matching
			/// backend changes.
			/// </summary>
			public ABTesting ABTestingID;

			// Is there a exclamation displayed after all the displayable IAP are bought
			public bool ExclamationPointDisplayed;

			public Color BackgroundColor;

			/// <summary>
			/// All items being displayed on the store UI
			/// </summary>
			public BackendItemData[] BackendItemDatas = new BackendItemData[] {};

            public BackendItemData GetItem(string id)
            {
                // FirstOrDefault returns the first match for a duplicate ID and null when none
                // matches.
                return BackendItemDatas.FirstOrDefault(itemBackendData => itemBackendData.ID == id);
            }
    }
}
