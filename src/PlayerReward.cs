/*
 * Holds one reward: optional items plus coin, gem and XP amounts, where -1 means the part is
 * absent. Both string methods list only the parts that are present. The analytics form names items
 * through ItemTypeHelper and marks currencies without their amounts.
 */
using System.Text;
using System.Linq;

public class PlayerReward
{
    /// <summary>
    /// Item IDs
    /// </summary>
    public GiftBox.GiftItemData[] items;

    /// <summary>
    /// Coin amount, if -1 then coins are not included
    /// </summary>
    public int coinAmount = -1;

    /// <summary>
    /// Gem amount, if -1 then gems are not included
    /// </summary>
    public int gemAmount = -1;

    /// <summary>
    /// XP amount, if -1 then XP are not included
    /// </summary>
    public int xpAmount = -1;

    public PlayerReward(GiftBox.GiftItemData[] items = null, int coinamount = -1, int gemamount = -1, int xpamount = -1)
    {
        this.items = items;
        this.coinAmount = coinamount;
        this.gemAmount = gemamount;
        this.xpAmount = xpamount;
    }

    [System.Obsolete]
    public override string ToString()
    {
        string ret = string.Empty;

        if (items != null)
        {
            string itemsStr = "ITEMS:";
            foreach (var item in items)
            {
                // Items are appended without separators; for example, two of item 7 followed by
                // one of item 9 gives ITEMS:2x71x9.
                itemsStr += item.Amount + "x" + item.ItemID;
            }
            ret += itemsStr;
        }

        if (coinAmount != -1)
        {
            ret += "+" + coinAmount + "COINS";
        }

        if (gemAmount != -1)
        {
            ret += "+" + gemAmount + "GEMS";
        }

        if (xpAmount != -1)
        {
            ret += "+" + xpAmount + "XP";
        }

        return ret;
    }

    public string ToAnalyticsString()
    {
        StringBuilder builder = new StringBuilder();
        if (items != null)
        {
            builder.Append("ITEM(");
            // Commas go only between items, while each present currency adds a leading comma, so a
            // coins-only reward gives ",COINS".
            for (int i = 0; i < items.Length; i++)
            {
                builder.Append(ItemTypeHelper.GetItemName(items[i].ItemID));
                if (i < items.Length - 1) builder.Append(",");
            }
            builder.Append(")");
        }
        if (coinAmount != -1) builder.Append(",COINS");
        if (gemAmount != -1) builder.Append(",GEMS");
        if (xpAmount != -1) builder.Append(",XP");

        return builder.ToString();
    }
}
