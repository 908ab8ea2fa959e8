/// <summary>
/// A window that adds nothing to UiWindow's Open and Close.
/// </summary>
public class UiMinigameHub : UiWindow
{
}
