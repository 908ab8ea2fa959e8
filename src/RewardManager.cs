using System;
using System.Linq;
using InGameUI.BottomBar;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Hands out level-up rewards from its level-up gift boxes and rolls seed plants.
/// </summary>
public class RewardManager : MonoBehaviour
{
    public static RewardManager Instance { get; private set; }

    /// <summary>
    /// Gift boxes of type LevelUp only: IsGiftForLevel treats any other type as ranged.
    /// </summary>
    public GiftBox[] levelUpGiftBoxes;

    private PlantType lastPlant;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// The reward of the first level-up box for this level, or null when none is.
    /// </summary>
    public PlayerReward GetLevelUpReward(int level)
    {
        var giftBox = levelUpGiftBoxes.FirstOrDefault(box => box != null && box.IsGiftForLevel(level));
        return giftBox != null ? giftBox.GenerateReward() : null;
    }

    /// <summary>
    /// A random plant, never the one rolled last, so seed gifts vary, and never the plant whose seed
    /// item id (12000 + plant) is baseItemId.
    /// </summary>
    public PlantType GetControlledRandomPlantReward(int baseItemId = 0)
    {
        var plants = ((PlantType[])Enum.GetValues(typeof(PlantType)))
            .Where(plant => plant != lastPlant && (int)BottomBarInventoryCategoryType.Plant + (int)plant != baseItemId).ToArray();
        lastPlant = plants[Random.Range(0, plants.Length)];
        return lastPlant;
    }
}
