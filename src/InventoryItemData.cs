/// <summary>
/// One inventory entry: an item id and how many are owned.
/// </summary>
[System.Serializable]
public class InventoryItemData
{
    public int ItemID;

    public int Amount;
}
