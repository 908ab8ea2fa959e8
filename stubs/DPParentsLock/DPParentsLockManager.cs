// Stand-in for the DPParentsLock parental-gate module; not its code. It never verifies: Show answers false.
using UnityEngine.Events;

namespace DPParentsLock
{
    public static class DPParentsLockManager
    {
        public static bool IsOpen { get; private set; }

        public static void Show(UnityAction<bool> onVerified, bool option)
        {
            IsOpen = true;
            onVerified.Invoke(false);
        }

        public static void ForceClose()
        {
            IsOpen = false;
        }
    }
}
