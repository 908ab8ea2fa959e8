using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DRATEREX.Base.Data;
using DRATEREX.Base.EventAggregator;
using DRATEREX.Base.TestMode.Services;

namespace DRATEREX.Base
{
    /// <summary>
    /// The SDK singleton: runtime data, test mode and which modules are on screen.
    /// </summary>
    public class DPBase
    {
        private static DPBase instance;
        private static readonly HashSet<string> modulesOnScreen = new HashSet<string>();

        // Runs when this assembly loads, before any module can publish, so no on-screen report is missed.
#pragma warning disable CA2255 // the SDK's own start-up hook
        [ModuleInitializer]
        internal static void ListenToModules()
        {
            DPBaseEventAggregator.GetEvent<OnModuleOnScreenEvent>().Subscribe(OnModuleOnScreen);
        }

        public static DPBase Instance
        {
            get
            {
                if (instance == null)
                {
                    // Set before the data is read, so what the start-up calls (DPLogger, the test mode
                    // manager) finds is this instance.
                    instance = new DPBase();
                    instance.RuntimeCoreData = new DPBaseData().GetRuntimeCoreData();
                    instance.TestModeDataManager = new DPBaseTestModeDataManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// True while any module reports it is on screen.
        /// </summary>
        public static bool IsOnScreen => modulesOnScreen.Count > 0;

        public DPBaseRuntimeCoreData RuntimeCoreData { get; private set; }

        public DPBaseTestModeDataManager TestModeDataManager { get; private set; }

        private static void OnModuleOnScreen(string moduleKey, bool isOnScreen)
        {
            if (isOnScreen) modulesOnScreen.Add(moduleKey);
            else modulesOnScreen.Remove(moduleKey);
        }
    }
}
