// Stand-in for the DPParentsLock parental-gate module; not its code. It never verifies: Show answers false.
using UnityEngine.Events;

namespace DPParentsLock
{
    public static class DPParentsLockManager
    {
        public static void Show(UnityAction<bool> onVerified, bool option)
        {
            onVerified.Invoke(false);
        }

        // Show answers at once, so no gate is ever left open.
        public static void ForceClose()
        {
        }
    }
}
