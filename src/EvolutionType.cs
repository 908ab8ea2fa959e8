/// <summary>
/// The pet's stages in order: PetData counts the evolution levels passed to pick one.
/// </summary>
public enum EvolutionType
{
    Baby,
    Child,
    Teen,
    Adult,
}
