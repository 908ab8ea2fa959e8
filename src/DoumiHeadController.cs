using UnityEngine;

/// <summary>
/// Eases the head toward a target (turnSpeed: share of the way per second), or back to rest with
/// none.
/// </summary>
public class DoumiHeadController : MonoBehaviour
{
    [SerializeField] private float turnSpeed = 8f;

    private Transform target;

    public void LookAt(Transform target, bool instant)
    {
        this.target = target;
        if (instant)
        {
            transform.rotation = GetGoal();
        }
    }

    public void StopLookingAt()
    {
        target = null;
    }

    private Quaternion GetGoal()
    {
        if (target != null)
        {
            return Quaternion.LookRotation(target.position - transform.position);
        }
        return transform.parent != null ? transform.parent.rotation : Quaternion.identity;
    }

    private void LateUpdate()
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, GetGoal(), turnSpeed * Time.deltaTime);
    }
}
