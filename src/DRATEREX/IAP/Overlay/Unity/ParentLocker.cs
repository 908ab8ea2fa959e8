/*
 * Implements IParentLocker by passing calls to DPParentsLockManager: opening shows the lock with
 * the caller's result callback, and ForceClose dismisses it.
 */
using System;
using DRATEREX.IAP.Overlay.UI;
using DPParentsLock;
using JetBrains.Annotations;

namespace DRATEREX.IAP.Overlay.Unity
{
    [UsedImplicitly]
    public class ParentLocker : IParentLocker
    {
        public void OpenUnlockable(Action<bool> onAgeVerificationResult)
        {
            // Wrapping adapts the plain Action to the UnityAction type that Show expects.
            var callback = new UnityEngine.Events.UnityAction<bool>(onAgeVerificationResult.Invoke);
            DPParentsLockManager.Show(callback, false);
        }
        
        public void ForceClose()
        {
            DPParentsLockManager.ForceClose();
        }
    }
}
