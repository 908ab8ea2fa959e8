/// <summary>
/// The game's scenes; each name is the scene's name. None is any other scene.
/// </summary>
public enum Scenes
{
    None,
    Bath,
    Food,
    Sleep,
    AR,
    Garden,
}
