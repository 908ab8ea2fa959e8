/*
 * Builds a holiday reward: the first listed fixed item the player does not own yet, or else a
 * reward from one randomly chosen gift box. Once the player owns every fixed item,
 * TryToRewardFullItemPack adds the pack item, and it never adds the pack a second time.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "ChristmasGiftBox", menuName = "GiftBox/ChristmasGiftBox")]
public class ChristmasGiftBox : GiftBoxBase
{
    [SerializeField]
    private int fullItemPackId;

    [SerializeField]
    private List<int> fixedItems;

    [SerializeField]
    private GiftBox[] randomGifts;

    public override PlayerReward GenerateReward(InventoryData currentPlayerInventory = null, int baseValue = 0)
    {
        PlayerReward reward = null;

        // Items are checked in list order, so earlier entries are handed out first, and the loop
        // stops at the first unowned one.
        for (int i = 0; i < fixedItems.Count; i++)
        {
            if (currentPlayerInventory.GetInventoryItemDataWithId(fixedItems[i]) == null)
            {
                reward = new PlayerReward(new GiftBox.GiftItemData[] { new GiftBox.GiftItemData(fixedItems[i]) });
                break;
            }
        }

        if(reward == null)
        {
            // With int arguments, Random.Range excludes the upper bound, so any index from 0 to
            // Length - 1 can be picked.
            reward = randomGifts[Random.Range(0, randomGifts.Length)].GenerateReward();
        }

        return reward;
    }

    public void TryToRewardFullItemPack(InventoryData playerInventory)
    {
        foreach (var fixedItemId in fixedItems)
        {
            if (playerInventory.GetInventoryItemDataWithId(fixedItemId) == null)
            {
                return;
            }
        }

        if (playerInventory.GetInventoryItemDataWithId(fullItemPackId) == null)
        {
            playerInventory.AddItem(fullItemPackId);
        }
    }
}
