/*
 * Lists reward kinds, with None as the zero default value.
 */
namespace InGameUI.Reward
{
	public enum RewardType
	{
		None,
		Coins,
		Gems,
		Exp,
		Item
	}
}
