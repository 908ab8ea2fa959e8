/// <summary>
/// A window whose CloseStorePanel hides it through Close, running onClosed once.
/// </summary>
public class UiStoreModel : UiWindow
{
    public void CloseStorePanel()
    {
        Close();
    }
}
