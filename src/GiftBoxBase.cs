/*
 * Abstract reward asset: each subclass turns its serialized settings, tagged with a gift type,
 * into a PlayerReward.
 */
using UnityEngine;

public abstract class GiftBoxBase : ScriptableObject
{
    public enum GiftType
    {
        LevelUp,
        Advertisement,
        SeedGift,
        Christmas
    }

    [SerializeField]
    protected GiftType giftType;

    public abstract PlayerReward GenerateReward(InventoryData currentPlayerInventory = null, int baseValue = 0);
}
