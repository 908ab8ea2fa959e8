/*
 * Supplies sorting layer and order for raycast receivers, read from an assigned SpriteRenderer.
 */
using UnityEngine;
using ZenvoRix;

public class DPSortingProxyExample : MonoBehaviour, IDPRaycastReceiverSortingProxy 
{
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    public DPSortingProxyExample()
    {

    }

    public int GetSortingLayerValue()
    {
        // Converts the layer ID into the layer's ordering value, so layers compare by their
        // position in the sorting layer list.
        return SortingLayer.GetLayerValueFromID(spriteRenderer.sortingLayerID);
    }

    public int GetOrderInLayer()
    {
        return spriteRenderer.sortingOrder;
    }
}
