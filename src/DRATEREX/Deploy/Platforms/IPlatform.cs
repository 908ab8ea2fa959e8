namespace DRATEREX.Deploy.Platforms
{
    /// <summary>
    /// The platform a module is deployed on.
    /// </summary>
    public interface IPlatform
    {
    }
}
