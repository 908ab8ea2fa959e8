/*
 * Sets up the store with the database's items and passes on its one answer: OnSucceeded with the
 * store or OnFailed with the error, each raised after both store handlers are removed.
 */
using System;
using DRATEREX.Deploy.Platforms;

namespace DRATEREX.IAP.Base
{
    public class SetupAction
    {
        public event Action<InitializeIAPBaseError> OnFailed;
        public event Action<IStore> OnSucceeded;

        /// <summary>
        /// Every platform sells through the Unity IAP billing service, so each gets a UnityIAPStore.
        /// </summary>
        public SetupAction(IPlatform platform)
        {
            Store = new UnityIAPStore();
        }

        /// <summary>
        /// The store exists from construction, so callers can reach it before setup succeeds;
        /// OnSucceeded hands over this same instance.
        /// </summary>
        public IStore Store { get; }

        public void Setup(IAPItemDatabase itemDatabase)
        {
            // Each call adds the handlers again, so a second call before the answer raises
            // OnSucceeded or OnFailed twice.
            Store.OnSetupSucceeded += HandleOnSetupSucceeded;
            Store.OnSetupFailed += HandleOnSetupFailed;
            Store.Setup(itemDatabase.GetItems());
        }

        private void Unsubscribe()
        {
            Store.OnSetupSucceeded -= HandleOnSetupSucceeded;
            Store.OnSetupFailed -= HandleOnSetupFailed;
        }

        private void HandleOnSetupSucceeded()
        {
            Unsubscribe();
            OnSucceeded?.Invoke(Store);
        }

        private void HandleOnSetupFailed(InitializeIAPBaseError error)
        {
            Unsubscribe();
            OnFailed?.Invoke(error);
        }
    }
}
