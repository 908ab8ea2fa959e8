/*
 * Checks the shared base layer through its public calls: per-type events and their subscriber
 * lists, the game proxy's key and on-screen flag, the shipped runtime data, the test-mode record
 * in PlayerPrefs and how it gates DPLogger, the Scheduler's timed callbacks, and the language
 * manager's frame-delayed loading. Most tests call EngineHost.Reset first and drive the simulated
 * engine by hand through Step and RunSeconds. The event and proxy tests do not reset anything.
 * They work on the static aggregator and the static on-screen flag, so each one removes its
 * handlers or clears the flag itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DRATEREX;
using DRATEREX.Base;
using DRATEREX.Base.Data;
using DRATEREX.Base.EventAggregator;
using DRATEREX.Base.Language;
using DRATEREX.Base.TestMode.Services;
using DRATEREX.IAP.Overlay.Unity;
using UnityEngine;
using Xunit;

namespace Tests.DRATEREX.Base
{
    public class EventTests
    {
        /// <summary>
        /// A private event type, so no other test can publish to or subscribe on the same shared
        /// event.
        /// </summary>
        private class SampleEvent : DPBaseEventBase<int> { }

        [Fact]
        public void OneSharedEventPerTypeRunsEachSubscriberOnceInOrder()
        {
            var calls = new List<string>();
            DPBaseEventBase<int>.EventAction first = value => calls.Add("first " + value);
            DPBaseEventBase<int>.EventAction second = value => calls.Add("second " + value);
            DPBaseEventAggregator.GetEvent<SampleEvent>().Subscribe(first);
            DPBaseEventAggregator.GetEvent<SampleEvent>().Subscribe(second);
            // Subscribing first again does not give two calls. The expected output has it once and
            // after second, so a repeated subscribe leaves the handler at the end of the list.
            DPBaseEventAggregator.GetEvent<SampleEvent>().Subscribe(first);

            DPBaseEventAggregator.GetEvent<SampleEvent>().Publish(7);

            // GetEvent hands back one instance per event type. This is why handlers added through
            // separate GetEvent calls all receive the one Publish.
            Assert.Same(DPBaseEventAggregator.GetEvent<SampleEvent>(), DPBaseEventAggregator.GetEvent<SampleEvent>());
            Assert.Equal(new[] { "second 7", "first 7" }, calls);
        }

        [Fact]
        public void TwoArgumentEventDeliversBothValuesUntilUnsubscribed()
        {
            var received = new List<(string, bool)>();
            OnModuleOnScreenEvent.EventAction handler = (key, onScreen) => received.Add((key, onScreen));
            var onScreenEvent = DPBaseEventAggregator.GetEvent<OnModuleOnScreenEvent>();
            onScreenEvent.Subscribe(handler);
            // The handler is added twice but removed by one Unsubscribe, and the false value never
            // arrives. So a duplicate subscribe keeps a single entry.
            onScreenEvent.Subscribe(handler);
            onScreenEvent.Publish("DPIAP", true);
            onScreenEvent.Unsubscribe(handler);
            onScreenEvent.Publish("DPIAP", false);

            Assert.Equal(new[] { ("DPIAP", true) }, received);
        }
    }

    public class ModuleProxyTests
    {
        /// <summary>
        /// An empty subclass, so the test runs the base proxy's own LoadAndInitializeModule and
        /// GetModuleKey.
        /// </summary>
        private class GameProxy : DPBaseGameProxy { }

        [Fact]
        public void ProxyPublishesItsKeyAndDPBaseFollowsItsScreenState()
        {
            string initialized = null;
            OnModuleInitializedEvent.EventAction handler = key => initialized = key;
            DPBaseEventAggregator.GetEvent<OnModuleInitializedEvent>().Subscribe(handler);
            var proxy = new GameProxy();
            proxy.LoadAndInitializeModule();
            // Removed right after the call so the static event does not keep this test's closure.
            DPBaseEventAggregator.GetEvent<OnModuleInitializedEvent>().Unsubscribe(handler);
            Assert.Equal(proxy.GetModuleKey(), initialized);

            // SetIsModuleOnScreen is static and drives both DPBase.IsOnScreen and the instance's
            // IsModuleOnScreen. It is set back to false because OverlayTests reads the same flag.
            DPBaseGameProxy.SetIsModuleOnScreen = true;
            Assert.True(DPBase.IsOnScreen && proxy.IsModuleOnScreen());
            DPBaseGameProxy.SetIsModuleOnScreen = false;
            Assert.False(DPBase.IsOnScreen);
        }
    }

    public class RuntimeDataTests
    {
        [Fact]
        public void ShippedResourceIsReadAndDeviceFieldsEndEmptyAndOff()
        {
            EngineHost.Reset();
            // GetRuntimeCoreData is read from the DPBaseRuntimeData resource, which the next
            // assert confirms is present. Its device fields start blank: an empty advertising id
            // and the id switched off.
            var data = new DPBaseData().GetRuntimeCoreData();

            Assert.NotNull(Resources.Load("DPBaseRuntimeData"));
            Assert.False(data.baseInformationData.forceTestModeOn);
            Assert.Equal(string.Empty, data.deviceInformationData.advertisingIdentifier);
            Assert.False(data.deviceInformationData.advertisingIdentifierEnabled);
        }
    }

    public class TestModeTests
    {
        /// <summary>
        /// The PlayerPrefs key is "TestModeData" run through XORencrypt with the product name,
        /// recomputed here the way the manager stores it.
        /// </summary>
        private static string StoredKey => DPBaseTestModeDataManager.XORencrypt("TestModeData", Application.productName);

        [Fact]
        public void FreshManagerStoresProductionEncoded()
        {
            EngineHost.Reset();
            var manager = new DPBaseTestModeDataManager();

            Assert.False(manager.Data.IsTestModeEnabled);
            Assert.Equal(DPBaseTestModeTierType.Production, manager.Data.TestModeTierType);
            Assert.True(PlayerPrefs.HasKey(StoredKey));
            // Decoding the stored value with the same product name gives JSON, which for a fresh
            // manager holds isTestModeEnabled false.
            var json = DPBaseTestModeDataManager.XORdecrypt(PlayerPrefs.GetString(StoredKey), Application.productName);
            Assert.Contains("\"isTestModeEnabled\":false", json);
        }

        [Fact]
        public void ForcedTestModeTurnsOnSurvivesANewManagerAndEnablesTheLog()
        {
            EngineHost.Reset();
            var runtimeData = DPBase.Instance.RuntimeCoreData.baseInformationData;
            // forceTestModeOn lives on the shared DPBase instance, so the finally block clears it
            // even when the assert fails.
            runtimeData.forceTestModeOn = true;
            try
            {
                Assert.True(new DPBaseTestModeDataManager().Data.IsTestModeEnabled);
            }
            finally
            {
                runtimeData.forceTestModeOn = false;
            }
            // The flag is already off here, yet a new manager still reports test mode on. So the
            // forced state was saved, not only read from runtime data.
            Assert.True(new DPBaseTestModeDataManager().Data.IsTestModeEnabled);

            var log = new StringWriter();
            var console = Console.Out;
            // DPLogger writes to Console. Only the call made while test mode is enabled reaches
            // the log, formatted as "tag : shown".
            Console.SetOut(log);
            DPBase.Instance.TestModeDataManager.SetIsEnabled(false);
            DPLogger.Log("tag", "hidden");
            DPBase.Instance.TestModeDataManager.SetIsEnabled(true);
            DPLogger.Log("tag", "shown");
            // Test mode is switched off again so later tests do not log.
            DPBase.Instance.TestModeDataManager.SetIsEnabled(false);
            Console.SetOut(console);
            Assert.Equal("tag : shown", log.ToString().Trim());
        }
    }

    public class TaskTests
    {
        [Fact]
        public void SchedulerTasksRunAcrossFramesAndStopEndsOne()
        {
            EngineHost.Reset();
            var scheduler = new Scheduler();
            var fired = "";
            // Two half-second waits on one scheduler. The first is stopped before any time passes,
            // so only the second may fire.
            var stopped = scheduler.WaitSeconds(0.5f, () => fired += "stopped ");
            var kept = scheduler.WaitSeconds(0.5f, () => fired += "kept");
            scheduler.Stop(stopped);
            EngineHost.RunSeconds(0.45f);
            Assert.Equal("", fired);
            // The total reaches 0.55 s, past the 0.5 s wait, so kept fires in this step. Stopping
            // it after it has run leaves fired unchanged.
            EngineHost.RunSeconds(0.1f);
            scheduler.Stop(kept);
            Assert.Equal("kept", fired);
        }
    }

    public class LanguageTests
    {
        [Fact]
        public void KnownTextIsTranslatedForTheSystemLanguageAndUnknownTextKept()
        {
            EngineHost.Reset();
            EngineHost.SystemLanguage = SystemLanguage.German;
            var loaded = false;
            // LoadModuleLanguage does not call back at once. The callback runs only after one
            // EngineHost.Step.
            DPBaseLanguageManager.Instance.LoadModuleLanguage("DPIAP", () => loaded = true);
            Assert.False(loaded);
            EngineHost.Step();

            Assert.True(loaded);
            Assert.Equal("Wiederherstellen", DPBaseLanguageManager.Instance.GetModuleLocalizedText("DPIAP", "Restore", false));
            // A key with no German entry comes back as the text that was passed in.
            Assert.Equal("Buy", DPBaseLanguageManager.Instance.GetModuleLocalizedText("DPIAP", "Buy", false));
        }
    }
}
