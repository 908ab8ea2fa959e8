using System.Collections.Generic;

/// <summary>
/// The items the player owns, one entry per item id.
/// </summary>
[System.Serializable]
public class InventoryData
{
    public List<InventoryItemData> items = new List<InventoryItemData>();

    /// <summary>
    /// Returns null when the player does not own the item.
    /// </summary>
    public InventoryItemData GetInventoryItemDataWithId(int id)
    {
        return items.Find(item => item.ItemID == id);
    }

    /// <summary>
    /// Adds one of the item; an item already owned only grows its amount.
    /// </summary>
    public void AddItem(int id)
    {
        var itemData = GetInventoryItemDataWithId(id);
        if (itemData == null)
        {
            itemData = new InventoryItemData { ItemID = id };
            items.Add(itemData);
        }
        itemData.Amount++;
    }
}
