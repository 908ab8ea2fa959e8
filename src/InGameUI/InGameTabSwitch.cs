/*
 * Declares shop tab categories, bottom-bar inventory categories and bottom-bar display modes;
 * ShowType is a bit-flag set, the others are plain enumerations.
 */
using System;

namespace InGameUI
{
	public enum TabItemCategory
	{
		None,
		Gems,
		Food,
		Outfits,
		Minigame,
		Potions,
		Hats,
		Glasses,
		Wings,
		Hands,
		Shoes,
		ItemPackage,
		Soap,
		PlantsSeedPack,
		StartPack,
		Coins
	}
}

namespace InGameUI.BottomBar
{
	public enum BottomBarInventoryCategoryType
	{
		None,
		/// <summary>
		/// Categories sit at values spaced by thousands, and Pod through PlantPots follow Plant
		/// implicitly as 12001 to 12004.
		/// </summary>
		Ingredient = 1000,
		Soap = 2000,
		Hat = 3000,
		Hands = 4000,
		Feet = 5000,
		Glasses = 6000,
		Wings = 7000,
		Shirts = 8000,
		Potion = 9000,
		ItemPack = 11000,
		Plant = 12000,
		Pod,
		Flower,
		Cactus,
		PlantPots
	}

	public enum BottomBarShowType
	{
		Hide,
		OnlyInventory,
		InventoryWithCategory
	}

	[Flags]
	public enum ShowType
	{
		None = 0,
		Inventory = 1,
		Default = 2
	}
}
