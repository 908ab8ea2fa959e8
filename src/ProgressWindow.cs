using System;

/// <summary>
/// Shows the progress bar of a level.
/// </summary>
public class ProgressWindow : LevelWindow
{
    public void Show(int level, bool animated, Action onClosed)
    {
        Open(level, onClosed);
    }
}
