/*
 * A level-up window; LevelUp opens it for a level, passing onClosed on.
 */
using System;

public class LevelUpPopOut : LevelWindow
{
    public void LevelUp(int level, Action onClosed)
    {
        Open(level, onClosed);
    }
}
