/// <summary>
/// Fruit kinds; catching a Bomb plays the bomb effect instead.
/// </summary>
public enum FruitType
{
	Apple,
	Banana,
	Bomb
}
