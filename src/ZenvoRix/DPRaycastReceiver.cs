using UnityEngine;

namespace ZenvoRix
{
    /// <summary>
    /// Marks an object as touchable: when a touch begins, DPInput casts the main camera's ray
    /// against the Collider or Collider2D on this GameObject and stores the receiver that was hit
    /// in DPTouch.raycastReceiver.
    /// </summary>
    public class DPRaycastReceiver : MonoBehaviour
    {
    }
}
