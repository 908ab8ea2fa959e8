namespace DRATEREX.Base
{
    /// <summary>
    /// Marks an SDK module's proxy; nothing calls a module through it.
    /// </summary>
    public interface IDPBaseModuleProxy
    {
    }
}
