namespace ZenvoRix
{
    /// <summary>
    /// The drag modes DPDrag2D/DPDrag3D.SetMode can build. MoveTransform is the first member, so a
    /// fresh DPDragSettings moves the transform.
    /// </summary>
    public enum DPDragModeType
    {
        MoveTransform,
        MovePhysics,
        RotateTransform,
        RotatePhysics,
        Idle
    }
}
