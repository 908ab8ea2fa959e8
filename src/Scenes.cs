/// <summary>
/// The game's scenes; each name is the scene's name. None is any other scene (loader, empty).
/// </summary>
public enum Scenes
{
    None,
    Home,
    Bath,
    Food,
    Sleep,
    AR,
    Garden,
    MinigameHub,
    FruitCatcher,
}
