/*
 * Configurable reward asset. Inspector flags decide which of items, random seeds, coins, gems and
 * XP a standard reward contains, and whether each amount is fixed or drawn from an inclusive
 * range. The gift type picks the path in GenerateReward: advertisement rewards give either gems or
 * coins, seed gifts give only random plants, and every other type builds a standard reward.
 * OnValidate forces the flag combinations the two special types need, and the ShouldShow helpers
 * hide inspector fields that the current settings make irrelevant.
 */
using System.Collections.Generic;
using InGameUI.BottomBar;
using UnityEngine;

[CreateAssetMenu(fileName = "GiftBox", menuName = "GiftBox/NormalGiftBox")]
public class GiftBox : GiftBoxBase
{
    public enum LevelUpType
    {
        Fixed,
        Range
    }

    /// <summary>
    /// Serializable so arrays of it can be edited on the asset; the constructor defaults give an
    /// amount of 1 and a preset item ID.
    /// </summary>
    [System.Serializable]
    public struct GiftItemData
    {
        public int ItemID;

        public int Amount;

        public GiftItemData(int id = 1001, int amount = 1)
        {
            ItemID = id;
            Amount = amount;
        }
    }

    /// <summary>
    /// Chooses whether IsGiftForLevel matches the single fixedLevel or the inclusive minLevel to
    /// maxLevel span.
    /// </summary>
    [SerializeField]
    [EasyEditor.Visibility("ShouldShowLevelUpType")]
    private LevelUpType levelUpType;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowFixedLevel")]
    private int fixedLevel;
    [SerializeField]
    [EasyEditor.Visibility("ShouldShowRangedLevel")]
    private int minLevel;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowRangedLevel")]
    private int maxLevel;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowHasValues")]
    private bool hasItem; 

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowFixedItemValue")]
    private GiftItemData[] items;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowHasValues")]
    private bool hasSeeds;

    [SerializeField]
    [EasyEditor.Visibility("hasSeeds", true)]
    private int randomSeedAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowHasValues")]
    private bool hasCoins;

    /// <summary>
    /// When true, coins are drawn from minCoinAmount to maxCoinAmount inclusive instead of using
    /// coinAmount; gems and XP follow the same pattern.
    /// </summary>
    [SerializeField]
    [EasyEditor.Visibility("hasCoins", true)]
    private bool randomCoinAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowRandomCoinValues")]
    private int minCoinAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowRandomCoinValues")]
    private int maxCoinAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowFixedCoinValue")]
    private int coinAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowHasValues")]
    private bool hasGems;

    [SerializeField]
    [EasyEditor.Visibility("hasGems", true)]
    private bool randomGemAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowRandomGemValues")]
    private int minGemAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowRandomGemValues")]
    private int maxGemAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowFixedGemValue")]
    private int gemAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowHasValues")]
    private bool hasXP;

    [SerializeField]
    [EasyEditor.Visibility("hasXP", true)]
    private bool randomXPAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowRandomXPValues")]
    private int minXPAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowRandomXPValues")]
    private int maxXPAmount;

    [SerializeField]
    [EasyEditor.Visibility("ShouldShowFixedXPValue")]
    private int XPAmount;

    /// <summary>
    /// Visibility callbacks named in the EasyEditor attributes above; each returns whether its
    /// field group is shown for the current settings.
    /// </summary>
    protected bool ShouldShowHasValues() => giftType != GiftType.Advertisement;
    protected bool ShouldShowFixedItemValue() => hasItem;
    protected  bool ShouldShowRandomCoinValues() => hasCoins && randomCoinAmount;
    protected  bool ShouldShowFixedCoinValue() => hasCoins && !randomCoinAmount;
    protected  bool ShouldShowRandomGemValues() => hasGems && randomGemAmount;
    protected  bool ShouldShowFixedGemValue() => hasGems && !randomGemAmount;
    protected  bool ShouldShowRandomXPValues() => hasXP && randomXPAmount;
    protected  bool ShouldShowFixedXPValue() => hasXP && !randomXPAmount;
    protected  bool ShouldShowLevelUpType() => giftType == GiftType.LevelUp;
    protected  bool ShouldShowRangedLevel() => giftType == GiftType.LevelUp && levelUpType == LevelUpType.Range;
    protected  bool ShouldShowFixedLevel() => giftType == GiftType.LevelUp && levelUpType == LevelUpType.Fixed;


    /// <summary>
    /// Runs when the asset changes in the editor and overwrites conflicting flags. Advertisement
    /// boxes end up with random gems and coins and nothing else, matching
    /// GenerateAdvertisementReward. Seed gifts end up with only hasSeeds among the reward flags.
    /// </summary>
    private void OnValidate()
    {
        if (giftType == GiftType.Advertisement)
        {
            hasItem = false;
            hasGems = true;
            randomGemAmount = true;
            hasCoins = true;
            randomCoinAmount = true;
            coinAmount = 0;
            hasXP = false;
            randomXPAmount = false;
            XPAmount = 0;
        }

        if (giftType == GiftType.SeedGift)
        {
            hasItem = false;
            hasGems = false;
            randomGemAmount = false;
            hasCoins = false;
            randomCoinAmount = false;
            coinAmount = 0;
            hasXP = false;
            randomXPAmount = false;
            XPAmount = 0;
            hasSeeds = true;
        }
    }


    /// <summary>
    /// Use this only if giftBox type is set to GiftType.LevelUp
    /// </summary>
    /// <param name="level">Level that should be checked</param>
    /// <returns>true if gift box handles level up gift for such level</returns>
    public bool IsGiftForLevel(int level)
    {
        if (giftType == GiftType.LevelUp && levelUpType == LevelUpType.Fixed)
            return fixedLevel == level;

        // Reached for a LevelUp box set to Range, and also for any other gift type, which then
        // uses the min and max fields. Example: min 5 and max 7 accept 5, 6 and 7.
        return level >= minLevel && level <= maxLevel;
    }

    /// <summary>
    /// Use this only if giftBox type is set to GiftType.Advertisement
    /// </summary>
    /// <returns>true if gift box handles advertisements</returns>
    public bool IsGiftForAdvertisement()
    {
        return giftType == GiftType.Advertisement;
    }

    /// <summary>
    /// Generate random reward based on fields in GiftBox ScriptableObject
    /// </summary>
    /// <returns>PlayerReward generated reward</returns>
    public override PlayerReward GenerateReward(InventoryData currentPlayerInventory = null, int baseItemId = 0)
    {
        if (giftType == GiftType.Advertisement)
        {
            return GenerateAdvertisementReward();
        }

        if (giftType == GiftType.SeedGift)
        {
            return GenerateSeedReward(currentPlayerInventory, baseItemId);
        }

        return GenerateStandardReward();
    }

    private PlayerReward GenerateStandardReward()
    {
        var rewardItems = new List<GiftItemData>();
        if (hasItem)
        {
            rewardItems.AddRange(items);
        }

        if (hasSeeds)
        {
            for (int i = 0; i < randomSeedAmount; i++)
            {
                var result = RewardManager.Instance.GetControlledRandomPlantReward();
                // The plant result is an offset added to the Plant category's value to form the
                // item ID.
                var itemId = (int)BottomBarInventoryCategoryType.Plant + (int)result;
                rewardItems.Add(new GiftItemData(itemId, 1));
            }
        }

        // Int Random.Range excludes its upper bound, so the +1 makes the maximum reachable: min 10
        // and max 20 yield 10 to 20. A disabled resource becomes -1, which PlayerReward treats as
        // not included.
        int rewardCoins = hasCoins ? (randomCoinAmount ? Random.Range(minCoinAmount, maxCoinAmount + 1) : coinAmount) : -1;
        int rewardGems = hasGems ? (randomGemAmount ? Random.Range(minGemAmount, maxGemAmount + 1) : gemAmount) : -1;
        int rewardXP = hasXP ? (randomXPAmount ? Random.Range(minXPAmount, maxXPAmount + 1) : XPAmount) : -1;

        // An empty item list is passed as null, so PlayerReward's null checks skip the items
        // section.
        return new PlayerReward(rewardItems.Count == 0 ? null : rewardItems.ToArray(), rewardCoins, rewardGems, rewardXP);
    }

    private PlayerReward GenerateAdvertisementReward()
    {
        int rewardCoins = -1;
        int rewardGems = -1;
        int rewardXP = -1;

        // Range(0, 100) gives 0 to 99. Values 51 to 99 (49 of 100) pick gems and 0 to 50 (51 of
        // 100) pick coins, so exactly one of the two is set.
        if (Random.Range(0, 100) > 50)
        {
            rewardGems = Random.Range(minGemAmount, maxGemAmount + 1);
        }
        else
        {
            rewardCoins = Random.Range(minCoinAmount, maxCoinAmount + 1);
        }

        return new PlayerReward(null, rewardCoins, rewardGems, rewardXP);
    }

    private PlayerReward GenerateSeedReward(InventoryData currentPlayerInventory, int baseItemId = 0)
    {
        List<GiftItemData> rewardItems = new List<GiftItemData>();

        for (int i = 0; i < randomSeedAmount; i++)
        {
            // Unlike the standard path, the plant draw here receives baseItemId.
            var result = RewardManager.Instance.GetControlledRandomPlantReward(baseItemId);
            var itemId = (int)BottomBarInventoryCategoryType.Plant + (int)result;
            rewardItems.Add(new GiftItemData(itemId, 1));
        }

        // Seed gifts carry no currencies or XP, so all three amounts stay -1.
        int rewardCoins = -1;
        int rewardGems = -1;
        int rewardXP = -1;

        return new PlayerReward(rewardItems.Count == 0 ? null : rewardItems.ToArray(), rewardCoins, rewardGems, rewardXP);
    }
}
