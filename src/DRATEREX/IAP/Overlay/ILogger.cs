/*
 * Takes one message per call; IAP.Logger holds the one in use.
 */
namespace DRATEREX.IAP.Overlay
{
    public interface ILogger
    {
        void Log(string logMessage);
    }
}
