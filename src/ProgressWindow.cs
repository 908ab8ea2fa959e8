using System;

/// <summary>
/// Shows the progress bar of a level, filling it when animated.
/// </summary>
public class ProgressWindow : LevelWindow
{
    public bool Animated { get; private set; }

    public void Show(int level, bool animated, Action onClosed)
    {
        Animated = animated;
        Open(level, onClosed);
    }
}
