using System;

/// <summary>
/// Shows what a level unlocks (level 3: the garden).
/// </summary>
public class UnlockWindow : LevelWindow
{
    public void DisplayUnlocks(int level, Action onClosed)
    {
        Open(level, onClosed);
    }
}
