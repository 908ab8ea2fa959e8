using System;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// The pet's saved level and mood. Raising Level raises OnLevelUpdated once per level passed.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class PetData
{
    /// <summary>
    /// The levels at which the pet evolves into the next EvolutionType.
    /// </summary>
    private static readonly int[] evolutionLevels = { 5, 10, 15 };

    private const int HappyThreshold = 50;

    [JsonProperty] private int level = 1;

    /// <summary>
    /// 0 to 100.
    /// </summary>
    [JsonProperty] public int Happiness = 100;

    public event Action<int> OnLevelUpdated;

    public bool IsHappy => Happiness >= HappyThreshold;

    public int Level
    {
        get { return level; }
        set
        {
            while (level < value)
            {
                level++;
                OnLevelUpdated?.Invoke(level);
            }
            level = value;
        }
    }

    public static bool IsEvolution(int level)
    {
        return evolutionLevels.Contains(level);
    }

    public static EvolutionType GetLevelEvolutionType(int level)
    {
        return (EvolutionType)evolutionLevels.Count(evolutionLevel => evolutionLevel <= level);
    }
}
