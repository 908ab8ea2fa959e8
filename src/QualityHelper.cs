/*
 * Picks a coarse device quality tier (Low, Middle or High) once and caches it in static state for
 * the rest of the program. The DeviceQuality getter runs SelectQuality on its first read.
 * SelectQuality reads the Android SDK level through JNI and, above level 22, checks shader level
 * and a processor score. SetDeviceQuality then collapses the detailed QualityLevels value into a
 * DeviceQualities tier and logs it. IPhonePlatformType separately maps a model identifier string
 * to an iOS QualityLevels value, using exact matches first and substring fallbacks after.
 */
using System;
using UnityEngine;

public static class QualityHelper
    {
        /// <summary>
        /// Cached tier, read directly by PrintQualityInformation, so it holds High until detection
        /// writes something else.
        /// </summary>
        private static DeviceQualities _deviceQuality = DeviceQualities.High;
        
        /// <summary>
        /// Set only at the end of SelectQuality, after _deviceQuality has been written; it guards
        /// the lazy selection in DeviceQuality.
        /// </summary>
        private static bool isQualitySelected;

        /// <summary>
        /// Lazy accessor: the first read runs the full detection, including the JNI call, and later
        /// reads return the cached tier; calling SelectQuality again re-runs detection and
        /// overwrites it.
        /// </summary>
        public static DeviceQualities DeviceQuality
        {
            get
            {
                if (!isQualitySelected)
                {
                    SelectQuality();
                }
                return _deviceQuality;
            }
        }

        /// <summary>
        /// Lets callers check whether detection has run without starting it, which reading
        /// DeviceQuality would do.
        /// </summary>
        public static bool IsQualitySelected
        {
            get
            {
                return isQualitySelected;
            }
        }

        public static void SelectQuality()
        {
            // Detection runs on every call to this method, and the flag is set only after
            // SetDeviceQuality returns, so if anything in detection throws, the flag stays false
            // and the next DeviceQuality read tries again.
            SetDeviceQuality(PickQualityLevelBasedOnAndroidVersion());
            isQualitySelected = true;
        }

        /// <summary>
        /// Maps the running device's model string through IPhonePlatformType; the result still has
        /// to pass through SetDeviceQuality to become a tier.
        /// </summary>
        private static QualityLevels PickQualityForiOS()
        {
            return IPhonePlatformType(SystemInfo.deviceModel);
        }

        private static QualityLevels PickQualityForAndroid()
        {
            // The shader check runs before the processor score, so a device below shader level 30
            // gets AndroidMiddle whatever its processor score would give, even a score that would
            // give AndroidLow.
            if (HasOldShaderSupport())
            {
                Debug.Log("Quality Helper : Device has old shader support, setting quality to AndroidMiddle");
                return QualityLevels.AndroidMiddle;
            }
            return GetQualityLevelBasedOnProcessorValue();
        }

        /// <summary>
        /// Unity reports shader capability as the shader model times ten, so a value below 30 means
        /// below shader model 3.0.
        /// </summary>
        private static bool HasOldShaderSupport()
        {
            return SystemInfo.graphicsShaderLevel < 30;
        }

        private static QualityLevels GetQualityLevelBasedOnProcessorValue()
        {
            QualityLevels qualityLevel = QualityLevels.AndroidHigh;
            // Score is the core count times the frequency Unity reports in MHz. For example, 4
            // cores at 1200 give 4800 and AndroidHigh, 2 cores at 1000 give 2000 and AndroidLow,
            // and 4 cores at 800 give 3200 and AndroidMiddle; a reported frequency of 0 gives 0
            // and AndroidLow.
            int processorValue = SystemInfo.processorCount * SystemInfo.processorFrequency;
            // Both bounds are exclusive: a score of exactly 2500 falls to AndroidMiddle and
            // exactly 3500 stays AndroidHigh.
            if (processorValue < 2500)
            {
                qualityLevel = QualityLevels.AndroidLow;
            }
            else if (processorValue < 3500)
            {
                qualityLevel = QualityLevels.AndroidMiddle;
            }
            Debug.Log("Quality Helper : Device processor value = " + processorValue + ", setting level to " + qualityLevel.ToString());
            return qualityLevel;
        }

        private static QualityLevels GetCurrentQualityLevel()
        {
            // The cast relies on the QualityLevels member values matching the indices of the
            // project's quality levels; an index with no matching member becomes an unnamed enum
            // value.
            return (QualityLevels)QualitySettings.GetQualityLevel();
        }

        /// <summary>
        /// Feeds both the iOS and the Android scale into the same three tiers, so readers of
        /// DeviceQuality need not know the platform; iOSBad has no tier of its own and shares Low
        /// with iOSLow.
        /// </summary>
        private static void SetDeviceQuality(QualityLevels qualityLevel)
        {
            switch (qualityLevel)
            {
                case QualityLevels.iOSBad:
                case QualityLevels.iOSLow:
                case QualityLevels.AndroidLow:
                    _deviceQuality = DeviceQualities.Low;
                    break;
                case QualityLevels.iOSMiddle:
                case QualityLevels.AndroidMiddle:
                    _deviceQuality = DeviceQualities.Middle;
                    break;
                case QualityLevels.iOSDefault:
                case QualityLevels.iOSHigh:
                case QualityLevels.AndroidHigh:
                    _deviceQuality = DeviceQualities.High;
                    break;
                // Any other QualityLevels value leaves _deviceQuality as it was, so it keeps High
                // from its initializer or the tier from an earlier call, and the log below reports
                // that kept value.
                default:
                    break;
            }
            // Logging after the switch means the message shows the tier just chosen.
            PrintQualityInformation();
        }

        /// <summary>
        /// Because this is public and reads the field directly, calling it before detection has run
        /// reports the initial High rather than a detected tier.
        /// </summary>
        public static void PrintQualityInformation()
        {
            Debug.Log("QUALITYHELPER : SETTING QUALITY : " + _deviceQuality.ToString() + " FOR DEVICE MODEL : " + SystemInfo.deviceModel);
        }

        /// <summary>
        /// Walks a fixed chain of exact model-identifier matches with three substring fallbacks,
        /// and the first branch that matches wins. Equals here is case-sensitive, and a null
        /// deviceModel throws NullReferenceException at the first comparison.
        /// </summary>
        public static QualityLevels IPhonePlatformType(string deviceModel)
        {
            // iOSHigh is the result for any string that matches no branch below.
            QualityLevels qualityLevel = QualityLevels.iOSHigh;
            if (deviceModel.Equals("iPhone1,1"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("iPhone1,2"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("iPhone2,1"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("iPhone3,1"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("iPhone3,3"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("iPhone4,1"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPhone5,1"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPhone5,2"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPhone5,3"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPhone5,4"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPhone6,1"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPhone6,2"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPhone7,2"))
            {
                // These explicit iOSHigh entries return the same value the iPhone substring
                // fallback would, so removing or reordering them does not change the result.
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPhone7,1"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPhone8,1"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPhone8,2"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.IndexOf("iPhone") >= 0)
            {
                // Any other string containing "iPhone" lands here, and because this test comes
                // before every iPod, iPad and AppleTV check, those branches are reached only by
                // strings without "iPhone" in them.
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPod1,1"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("iPod2,1"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("iPod3,1"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("iPod4,1"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("iPod5,1"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.IndexOf("iPod") >= 0)
            {
                // Unlisted iPod identifiers fall back to iOSMiddle, not the iOSHigh used for
                // unlisted iPhone and iPad strings.
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPad1,1"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("iPad2,1"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPad2,2"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPad2,3"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPad2,4"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPad2,5"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPad2,6"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPad2,7"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPad3,1"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPad3,2"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPad3,3"))
            {
                qualityLevel = QualityLevels.iOSLow;
            }
            else if (deviceModel.Equals("iPad3,4"))
            {
                // Within the iPad3 entries the exact identifier decides the level: 3,1 to 3,3 give
                // iOSLow and 3,4 to 3,6 give iOSMiddle.
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPad3,5"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPad3,6"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPad4,1"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPad4,2"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPad4,3"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPad4,4"))
            {
                // The iPad4 entries are not uniform either: 4,4 to 4,6 give iOSMiddle, between the
                // iOSHigh entries for 4,1 to 4,3 and 4,7 to 4,9.
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPad4,5"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPad4,6"))
            {
                qualityLevel = QualityLevels.iOSMiddle;
            }
            else if (deviceModel.Equals("iPad4,7"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPad4,8"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPad4,9"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPad5,3"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("iPad5,4"))
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.IndexOf("iPad") >= 0)
            {
                qualityLevel = QualityLevels.iOSHigh;
            }
            else if (deviceModel.Equals("AppleTV2,1"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("AppleTV3,1"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("AppleTV3,2"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("i386"))
            {
                // The identifiers "i386" and "x86_64" are matched exactly and get the lowest
                // level, iOSBad.
                qualityLevel = QualityLevels.iOSBad;
            }
            else if (deviceModel.Equals("x86_64"))
            {
                qualityLevel = QualityLevels.iOSBad;
            }
            return qualityLevel;
        }

        private static QualityLevels PickQualityLevelBasedOnAndroidVersion()
        {
            // Reads android.os.Build.VERSION.SDK_INT through JNI. FindClass loads the nested
            // class, where $ separates it from Build; GetStaticFieldID looks up the field by name
            // and the JNI int signature "I"; GetStaticIntField then reads its value.
            IntPtr clazz = AndroidJNI.FindClass("android/os/Build$VERSION");
            IntPtr fieldID = AndroidJNI.GetStaticFieldID(clazz, "SDK_INT", "I");
            int sdkInt = AndroidJNI.GetStaticIntField(clazz, fieldID);
            // SDK level 22 or lower goes straight to AndroidLow without the shader or processor
            // checks, so level 22 gives AndroidLow even on a fast device; 23 and up gets the full
            // Android pick.
            if (sdkInt <= 22)
                return QualityLevels.AndroidLow;
            else
                return PickQualityForAndroid();
        }
    }
