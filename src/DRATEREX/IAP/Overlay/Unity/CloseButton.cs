/*
 * A UnityButton subclass that declares no members and inherits all of its behaviour unchanged.
 */
namespace DRATEREX.IAP.Overlay.Unity
{
    public class CloseButton: UnityButton
    { }
}
