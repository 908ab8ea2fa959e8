/// <summary>
/// Plants that seeds grow into. A seed's item id is 12000 plus the value, which lands in the
/// Pod.. part of BottomBarInventoryCategoryType (Pod 12001, Flower 12002, Cactus 12003).
/// </summary>
public enum PlantType
{
    Pod = 1,
    Flower = 2,
    Cactus = 3
}
