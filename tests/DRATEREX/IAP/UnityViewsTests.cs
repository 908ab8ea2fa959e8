/*
 * Exercises the Unity side of the IAP overlay against the EngineHost simulation: label translation
 * and LabelData, the no-internet indicator, the restore and close buttons, the parent gate and the
 * two loggers. Each test sets a system language, builds GameObjects by hand and advances frames
 * with EngineHost.Step, so the assertions show which changes happen at once and which wait for a
 * frame. AddText is the shared builder for a Text child that also carries a LanguageSnippet.
 */
using System;
using System.IO;
using DRATEREX.Base;
using DRATEREX.IAP.Overlay;
using DRATEREX.IAP.Overlay.Data;
using DRATEREX.IAP.Overlay.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.DRATEREX.IAP
{
    public class UnityViewsTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this resets the engine host before each
        /// one and no objects or language setting carry over.
        /// </summary>
        public UnityViewsTests()
        {
            EngineHost.Reset();
        }

        /// <summary>
        /// Creates a child GameObject under parent that holds a Text with the given string and a
        /// LanguageSnippet. It returns the Text so a test can watch that string change as frames
        /// run.
        /// </summary>
        private static Text AddText(GameObject parent, string text)
        {
            var child = new GameObject("Text");
            child.transform.SetParent(parent.transform);
            var component = child.AddComponent<Text>();
            component.text = text;
            child.AddComponent<LanguageSnippet>();
            return component;
        }

        [Fact]
        public void Label_TranslatesOnInitializeThenShowsItsLabelData()
        {
            EngineHost.SystemLanguage = SystemLanguage.French;
            var text = AddText(new GameObject("Item"), "Restore");
            var label = text.gameObject.AddComponent<UnityLabel>();
            // Initialize alone leaves the English text in place; the French string appears only
            // after one Step, so translation is deferred to a frame.
            label.Initialize();
            var translator = new UnityTranslator();
            // Assert.Same checks reference identity, so two lookups of one key must hand back the
            // very same string object.
            Assert.Same(translator.GetLocalizedText("Restore"), translator.GetLocalizedText("Restore"));
            Assert.Equal("Restore", text.text);
            EngineHost.Step();
            Assert.Equal("Restaurer", text.text);

            // Setting LabelData replaces the translated text at once, with no Step. The components
            // are given as 255, yet Color.red is expected, so this also checks the colour the
            // setter writes.
            label.LabelData = new LabelData { Text = "Hat", TextColor = new Color(255, 0, 0, 255) };
            Assert.Equal("Hat", text.text);
            Assert.Equal(Color.red, text.color);
        }

        [Fact]
        public void IndicatorAndButtons_LocalizeOnAwakeAndAClickReachesClick()
        {
            EngineHost.SystemLanguage = SystemLanguage.German;
            var indicator = new GameObject("NoInternet");
            var indicatorText = AddText(indicator, "No internet connection");
            indicator.AddComponent<NoInternetIndicator>();
            var restore = new GameObject("Restore");
            var restoreText = AddText(restore, "Restore");
            var restoreButton = restore.AddComponent<Button>();
            var close = new GameObject("Close");
            var closeButton = close.AddComponent<Button>();
            // The first Step translates the indicator. The Restore text stays English because a
            // bare Button component translates nothing.
            EngineHost.Step();
            Assert.Equal("Keine Internetverbindung", indicatorText.text);
            Assert.Equal("Restore", restoreText.text);

            var clicks = "";
            // Each Click appends to one string, so the final value checks both that the handler
            // fired and the order of the clicks.
            restore.AddComponent<RestoreButton>().Click = () => clicks += "restore ";
            close.AddComponent<CloseButton>().Click = () => clicks += "close ";
            // A second Step is needed before the newly added RestoreButton translates its child
            // text.
            EngineHost.Step();
            Assert.Equal("Wiederherstellen", restoreText.text);
            // Invoking onClick runs the listeners a press would, so the recorded order follows the
            // call order.
            restoreButton.onClick.Invoke();
            closeButton.onClick.Invoke();
            Assert.Equal("restore close ", clicks);
        }

        [Fact]
        public void ParentLocker_ReportsTheGateRefusal()
        {
            // The nullable starts as null, which lets the test tell a callback that reported false
            // from one that never ran; Assert.False fails on null.
            bool? verified = null;
            var locker = new ParentLocker();
            locker.OpenUnlockable(result => verified = result);
            Assert.False(verified);
        }

        [Fact]
        public void Loggers_InternalWritesOnlyWhenToggledAndIAPLoggerFollowsTestMode()
        {
            // Test mode is a shared singleton setting, so it is switched off first and switched
            // off again in finally to leave other tests unaffected.
            var testMode = DPBase.Instance.TestModeDataManager;
            testMode.SetIsEnabled(false);
            var internalLogger = new InternalLogger();
            var iapLogger = new IAPLogger();
            var output = new StringWriter();
            var console = Console.Out;
            // Console output goes to a StringWriter, and the original writer is restored in
            // finally even if a log call throws.
            Console.SetOut(output);
            try
            {
                internalLogger.Log("hidden");
                internalLogger.Toggle(true);
                internalLogger.Log("shown");
                // The IAP logger is toggled off, yet it still writes once test mode is on, as the
                // second expected line shows.
                iapLogger.Toggle(false);
                testMode.SetIsEnabled(true);
                iapLogger.Log("bought");
            }
            finally
            {
                Console.SetOut(console);
                testMode.SetIsEnabled(false);
            }
            // Carriage returns are stripped so the text matches where newlines are \r\n. "hidden"
            // is absent because the internal logger had not yet been toggled on.
            Assert.Equal("DPIAP --> shown\n<color=lightblue>IAPLogger</color> : bought\n", output.ToString().Replace("\r", ""));
        }
    }
}
