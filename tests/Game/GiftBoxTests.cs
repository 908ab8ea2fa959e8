/*
 * Tests gift boxes, the ScriptableObjects that produce PlayerReward values, as well as the
 * Christmas and remote-settings boxes and PlayerReward's two string forms. Box fills a box from
 * JSON with JsonUtility.FromJsonOverwrite, writing its serialized fields directly, and Field
 * reaches a field by name through reflection. In these rewards -1 marks an absent amount and null
 * means no items. Seed items carry 12000 plus a PlantType value. Random amounts are drawn 200
 * times so both ends of a range show up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    public class GiftBoxTests
    {
        // Fills a box the way its asset file would (Unity deserializes assets through the same serializer).
        internal static T Box<T>(string json) where T : ScriptableObject, new()
        {
            var box = new T();
            // Only fields named in the JSON are overwritten; the rest keep their defaults.
            JsonUtility.FromJsonOverwrite(json, box);
            return box;
        }

        internal static FieldInfo Field(System.Type type, string name) =>
            type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        [Fact]
        public void LevelUpRewardComesFromTheBoxForThatLevel()
        {
            EngineHost.Reset();
            new GameObject("Rewards").AddComponent<RewardManager>().levelUpGiftBoxes = new[]
            {
                Box<GiftBox>("{giftType:0,levelUpType:0,fixedLevel:2,hasCoins:true,coinAmount:50}"),
                Box<GiftBox>("{giftType:0,levelUpType:1,minLevel:3,maxLevel:5,hasItem:true,items:[{ItemID:3001,Amount:2}]," +
                    "hasSeeds:true,randomSeedAmount:2,hasGems:true,gemAmount:6}")
            };

            // Level 5 matches only the ranged box (3 to 5). It gives item 3001 x2 first, then two
            // random seeds, 6 gems, and -1 for coins and XP. Level 2 hits the fixed box, and level
            // 6 matches none, giving null.
            var reward = RewardManager.Instance.GetLevelUpReward(5);

            Assert.Equal((3001, 2), (reward.items[0].ItemID, reward.items[0].Amount));
            Assert.Equal(3, reward.items.Length);
            Assert.All(reward.items.Skip(1), seed => Assert.Contains((PlantType)(seed.ItemID - 12000), new[] { PlantType.Pod, PlantType.Flower, PlantType.Cactus }));
            Assert.Equal((-1, 6, -1), (reward.coinAmount, reward.gemAmount, reward.xpAmount));
            Assert.Equal(50, RewardManager.Instance.GetLevelUpReward(2).coinAmount);
            Assert.Null(RewardManager.Instance.GetLevelUpReward(6));
        }

        [Fact]
        public void RangedAmountsIncludeBothEndsForChristmasType()
        {
            EngineHost.Reset();
            var box = Box<GiftBox>("{giftType:3,hasCoins:true,randomCoinAmount:true,minCoinAmount:4,maxCoinAmount:5," +
                "hasGems:true,randomGemAmount:true,minGemAmount:4,maxGemAmount:5,hasXP:true,randomXPAmount:true,minXPAmount:4,maxXPAmount:5}");

            // With 200 draws from 4 to 5, both values appear for coins, gems and XP, so the upper
            // bound is included.
            var rewards = Enumerable.Range(0, 200).Select(i => box.GenerateReward()).ToList();

            Assert.All(rewards, reward => Assert.Null(reward.items));
            foreach (var amounts in new[] { rewards.Select(r => r.coinAmount), rewards.Select(r => r.gemAmount), rewards.Select(r => r.xpAmount) })
                Assert.Equal(new[] { 4, 5 }, amounts.Distinct().OrderBy(a => a));
        }

        [Fact]
        public void AdvertisementGivesGemsOrCoinsNeverBoth()
        {
            EngineHost.Reset();
            // For giftType 1 the items and XP set in the JSON are ignored, and each reward has
            // exactly one of coins (10 to 20) or gems (1 to 2).
            var box = Box<GiftBox>("{giftType:1,hasItem:true,items:[{ItemID:3001,Amount:1}],hasXP:true,XPAmount:9," +
                "minCoinAmount:10,maxCoinAmount:20,minGemAmount:1,maxGemAmount:2}");

            var rewards = Enumerable.Range(0, 200).Select(i => box.GenerateReward()).ToList();

            Assert.All(rewards, r => Assert.True(r.items == null && r.xpAmount == -1 && (r.coinAmount == -1) != (r.gemAmount == -1)));
            Assert.All(rewards.Where(r => r.coinAmount != -1), r => Assert.InRange(r.coinAmount, 10, 20));
            Assert.All(rewards.Where(r => r.gemAmount != -1), r => Assert.InRange(r.gemAmount, 1, 2));
            Assert.Contains(rewards, r => r.coinAmount == -1);
            Assert.Contains(rewards, r => r.gemAmount == -1);
        }

        [Fact]
        public void SeedGiftRollsSeedsAwayFromTheBaseItem()
        {
            EngineHost.Reset();
            new GameObject("Rewards").AddComponent<RewardManager>();
            var box = Box<GiftBox>("{giftType:2,randomSeedAmount:5,hasCoins:true,coinAmount:3}");

            // The base item is the Flower seed, so the first seed must differ from Flower and each
            // later seed from the one before. The coins set in the JSON are dropped for this type.
            var reward = box.GenerateReward(null, 12000 + (int)PlantType.Flower);

            var plants = reward.items.Select(seed => (PlantType)(seed.ItemID - 12000)).ToList();
            Assert.Equal(5, plants.Count);
            Assert.NotEqual(PlantType.Flower, plants[0]);
            Assert.All(plants.Zip(plants.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
            Assert.All(plants, plant => Assert.True(System.Enum.IsDefined(plant)));
            Assert.Equal((-1, -1, -1), (reward.coinAmount, reward.gemAmount, reward.xpAmount));
        }

        [Fact]
        public void IsGiftForLevelFixedOrInclusiveRange()
        {
            EngineHost.Reset();
            var fixedBox = Box<GiftBox>("{giftType:0,levelUpType:0,fixedLevel:4,minLevel:1,maxLevel:9}");
            var rangedBox = Box<GiftBox>("{giftType:0,levelUpType:1,fixedLevel:4,minLevel:6,maxLevel:8}");

            // levelUpType 0 matches fixedLevel alone and ignores min and max; levelUpType 1
            // matches minLevel through maxLevel inclusive.
            Assert.Equal(new[] { 4 }, Enumerable.Range(0, 10).Where(fixedBox.IsGiftForLevel));
            Assert.Equal(new[] { 6, 7, 8 }, Enumerable.Range(0, 10).Where(rangedBox.IsGiftForLevel));
        }

        [Theory]
        [InlineData(1, "hasItem:false,hasGems:true,randomGemAmount:true,hasCoins:true,randomCoinAmount:true,coinAmount:0,hasXP:false,randomXPAmount:false,XPAmount:0")]
        [InlineData(2, "hasItem:false,hasGems:false,randomGemAmount:false,hasCoins:false,randomCoinAmount:false,coinAmount:0,hasXP:false,randomXPAmount:false,XPAmount:0,hasSeeds:true")]
        public void OnValidateForcesTheTypesFields(int giftType, string forced)
        {
            EngineHost.Reset();
            var box = Box<GiftBox>("{giftType:" + giftType + ",hasItem:true,hasGems:true,randomGemAmount:true,hasCoins:true,coinAmount:7,hasXP:true,randomXPAmount:true,XPAmount:9}");

            // OnValidate is private, so reflection calls it to see which fields it forces for the
            // given giftType.
            typeof(GiftBox).GetMethod("OnValidate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, null);

            foreach (var pair in forced.Split(',').Select(p => p.Split(':')))
                Assert.Equal(pair[1], Field(typeof(GiftBox), pair[0]).GetValue(box).ToString().ToLowerInvariant());
        }
    }

    public class ChristmasGiftBoxTests
    {
        [Fact]
        public void FixedItemsInOrderThenRandomGiftsThenTheFullPackOnce()
        {
            EngineHost.Reset();
            var box = GiftBoxTests.Box<ChristmasGiftBox>("{giftType:3,fullItemPackId:11005,fixedItems:[3001,3002]}");
            // randomGifts is set by reflection to a single box worth 25 coins.
            GiftBoxTests.Field(typeof(ChristmasGiftBox), "randomGifts").SetValue(box,
                new[] { GiftBoxTests.Box<GiftBox>("{giftType:3,hasCoins:true,coinAmount:25}") });
            var inventory = new InventoryData();
            inventory.AddItem(3002);

            // With 3002 already owned, the reward is the missing fixed item 3001, and the full
            // pack is withheld while a fixed item is still missing.
            Assert.Equal(3001, box.GenerateReward(inventory).items.Single().ItemID);
            box.TryToRewardFullItemPack(inventory);
            Assert.Null(inventory.GetInventoryItemDataWithId(11005));

            // Once both fixed items are owned, rewards come from randomGifts, and pack 11005 is
            // granted once however often it is tried.
            inventory.AddItem(3001);
            var random = box.GenerateReward(inventory);
            Assert.Equal((null, 25), (random.items, random.coinAmount));
            box.TryToRewardFullItemPack(inventory);
            box.TryToRewardFullItemPack(inventory);
            Assert.Equal(1, inventory.GetInventoryItemDataWithId(11005).Amount);
        }
    }

    public class RemoteSettingsGiftBoxTests
    {
        [Fact]
        public void GenerateRemoteDataJSONWritesTheBoxUnderGiftData()
        {
            EngineHost.Reset();
            var box = GiftBoxTests.Box<RemoteSettingsGiftBox>("{giftType:0,levelUpType:0,fixedLevel:4,hasCoins:true,coinAmount:7}");

            box.GenerateRemoteDataJSON();

            // The JSON saved under the GiftData key is read back into a fresh box, which must keep
            // the level rule and the coin amount.
            var copy = GiftBoxTests.Box<GiftBox>(PlayerPrefs.GetString("GiftData"));
            Assert.True(copy.IsGiftForLevel(4));
            Assert.Equal(7, copy.GenerateReward().coinAmount);
        }
    }

    public class PlayerRewardTests
    {
        /// <summary>
        /// The second item uses the one-argument constructor, which the ToString output shows as
        /// amount 1.
        /// </summary>
        static readonly GiftBox.GiftItemData[] Items = { new GiftBox.GiftItemData(3005, 2), new GiftBox.GiftItemData(12001) };

#pragma warning disable 612
        [Fact]
        public void ToStringListsAmountsAndLeavesOutMinusOne() =>
            Assert.Equal("ITEMS:2x30051x12001+0COINS+5XP", new PlayerReward(Items, 0, -1, 5).ToString());
#pragma warning restore 612

        [Fact]
        public void ToAnalyticsStringNamesItemKindsAndCurrencies()
        {
            // Items 3005 and 12001 are named Hat and Pod. With no items and -1 coins, the string
            // starts empty before ",GEMS".
            Assert.Equal("ITEM(Hat,Pod),COINS,XP", new PlayerReward(Items, 0, -1, 5).ToAnalyticsString());
            Assert.Equal(",GEMS", new PlayerReward(null, -1, 3).ToAnalyticsString());
        }
    }
}
