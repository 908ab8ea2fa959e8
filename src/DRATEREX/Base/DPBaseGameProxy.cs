/*
 * Publishes, under the fixed key "DPGameProxy", an initialized event on load and an on-screen
 * event whenever the static flag is set. That flag is shared by every subclass and instance.
 */
using System;
using DRATEREX.Base.EventAggregator;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace DRATEREX.Base
{
    public abstract class DPBaseGameProxy : IDPBaseModuleProxy
    {
        private static bool isModuleOnScreen;

        protected DPBaseGameProxy()
        {
        }

        public virtual void LoadAndInitializeModule()
        {
            DPBaseEventAggregator.GetEvent<OnModuleInitializedEvent>().Publish("DPGameProxy");
        }

        public string GetModuleKey()
        {
            return "DPGameProxy";
        }

        public static bool SetIsModuleOnScreen
        {
            set
            {
                // The flag is stored before publishing, so subscribers calling the base
                // IsModuleOnScreen already see the new value.
                isModuleOnScreen = value;
                DPBaseEventAggregator.GetEvent<OnModuleOnScreenEvent>().Publish("DPGameProxy", isModuleOnScreen);
            }
        }

        public virtual bool IsModuleOnScreen()
        {
            return isModuleOnScreen;
        }
    }
}
