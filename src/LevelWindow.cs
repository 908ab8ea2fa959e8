using System;

/// <summary>
/// A window about one level.
/// </summary>
public class LevelWindow : UiWindow
{
    public int Level { get; private set; }

    protected void Open(int level, Action onClosed)
    {
        Level = level;
        Open(onClosed);
    }
}
