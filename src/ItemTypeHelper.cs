using System;
using InGameUI.BottomBar;

public static class ItemTypeHelper
{
    /// <summary>
    /// The item kind from the id's range: an id that is itself a category (e.g. 12001 Pod) names
    /// it, any other id the thousand it falls in (3005 gives "Hat").
    /// </summary>
    public static string GetItemName(int itemId)
    {
        if (!Enum.IsDefined(typeof(BottomBarInventoryCategoryType), itemId))
        {
            itemId = itemId / 1000 * 1000;
        }
        return ((BottomBarInventoryCategoryType)itemId).ToString();
    }
}
