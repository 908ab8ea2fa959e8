/*
 * Stores the reward in Reward, then opens the window, passing onClosed on to Open.
 */
using System;

public class RewardWindow : UiWindow
{
    public PlayerReward Reward { get; private set; }

    public void DisplayReward(PlayerReward reward, Action onClosed, GiftBoxType type)
    {
        Reward = reward;
        Open(onClosed);
    }
}
