/// <summary>
/// Offers a gift for watching an ad.
/// </summary>
public class AdvertisementWindow : UiWindow
{
    public void OnRefuseButtonClick()
    {
        Close();
    }
}
