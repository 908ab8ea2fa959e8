/*
 * Describes one store item: its ID, type, price, purchase state, bundle contents and
 * per-access-point display configurations.
 */
using System.Linq;
namespace DRATEREX.IAP.Overlay.Data {
	// ReSharper disable once InconsistentNaming
	public class BackendItemData {
		#region Public properties

		public string ID;
		public ItemType ItemType;

		// Actual price value
		public string Price;

		public bool IsBought = false;

		public string[] BundleIncludedItems;

		public AccessPointConfig[] AccessPointConfigs = new AccessPointConfig[] { };

		#endregion

		#region Public functions

		public AccessPointConfig GetAccessPointConfig(string accessPointID)
		{
			// Returns the last config with a matching ID, so later duplicates win; null when none
			// match.
			return AccessPointConfigs.LastOrDefault(config => config.ID == accessPointID);
		}

#endregion
	}
}
