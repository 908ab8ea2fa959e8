public enum FruitType
{
	Apple,
	Banana,
	Orange,
	Strawberry,
	Bomb
}
