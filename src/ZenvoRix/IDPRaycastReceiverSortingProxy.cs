namespace ZenvoRix
{
    /// <summary>
    /// Put next to a DPRaycastReceiver to rank it by draw order when one touch hits several
    /// receivers: the higher sorting layer value wins, then the higher order in layer.
    /// </summary>
    public interface IDPRaycastReceiverSortingProxy
    {
        int GetSortingLayerValue();
        int GetOrderInLayer();
    }
}
