/*
 * Holds a serializable, version-stamped list of vendor items, where AddItem keeps IDs unique and
 * lookups go by ID.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace DRATEREX.IAP.Base
{
	[System.Serializable]
	public class IAPItemDatabase
	{
		/// <summary>
		/// Stamps each newly created database with the latest version from DataUpdater.
		/// </summary>
		[SerializeField, UsedImplicitly] private int _version = DataUpdater.GetLastVersion();
		[SerializeField] private List<IAPVendorData> _items = new List<IAPVendorData>();
	
		/// <summary>
		/// A repeated ID is ignored: the existing entry is kept, not replaced.
		/// </summary>
		public void AddItem(IAPVendorData newItem)
		{
			IAPVendorData foundItem = _items.Find(e => e.ID == newItem.ID);
			if (foundItem != null)
			{
				return;
			}
			
			_items.Add(newItem);
		}

		public List<IAPVendorData> GetItems()
		{
			// A new list, so callers can't change membership, though the item objects are shared.
			return new List<IAPVendorData>(_items);
		}
		
		public IAPVendorData GetItemDataFromId(string itemId)
		{
			return _items.Find(e => e.ID == itemId);
		}
		
		/// <summary>
		/// Unknown IDs give false and a log line.
		/// </summary>
		public bool IsItemPurchased(string itemID)
		{
			bool isBought = false;
			IAPVendorData itemData = GetItemDataFromId(itemID);
			
			if (itemData == null)
			{
				IAPBaseLogger.Log("Error: Could not find " + itemID + " in IsItemBought().");
			}
			else
			{
				isBought = itemData.IsBought;
			}
			
			return isBought;
		}
	}
}
