using System.Collections.Generic;

public class GamePlayData
{
    /// <summary>
    /// Levels reached but not yet shown, oldest first.
    /// </summary>
    public Queue<int> PendingLevelUp = new Queue<int>();
}
