/// <summary>
/// The pet's Animator states, by name.
/// </summary>
public enum DoumiAnimation
{
    Idle,
    Walk,
    Jump,
    Evolve,
}
