/*
 * Checks how QualityHelper picks a device quality from the Android SDK version, shader level, core
 * count and clock, and an iOS quality level from a model string.
 */
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    public class QualityHelperTests
    {
        [Fact]
        public void AnAndroidVersionOf22OrLowerSelectsLowWhateverTheDevice()
        {
            EngineHost.Reset();
            // With SDK 22, a shader level of 20 does not change the Low result.
            EngineHost.AndroidSdkInt = 22;
            EngineHost.ShaderLevel = 20;

            QualityHelper.SelectQuality();

            Assert.True(QualityHelper.IsQualitySelected);
            Assert.Equal(DeviceQualities.Low, QualityHelper.DeviceQuality);
        }

        /// <summary>
        /// With SDK 23, shader level 29 gives Middle at once. At level 30, cores times MHz decides:
        /// 2499 is Low, 2500 and 3498 are Middle, 3500 is High, and 0 is Low.
        /// </summary>
        [Theory]
        [InlineData(29, 8, 3000, DeviceQualities.Middle)]
        [InlineData(30, 1, 2499, DeviceQualities.Low)]
        [InlineData(30, 1, 2500, DeviceQualities.Middle)]
        [InlineData(30, 2, 1749, DeviceQualities.Middle)]
        [InlineData(30, 1, 3500, DeviceQualities.High)]
        [InlineData(30, 4, 0, DeviceQualities.Low)]
        public void NewerAndroidGoesByShaderLevelThenCoresTimesMHz(int shaderLevel, int cores, int mhz, DeviceQualities expected)
        {
            EngineHost.Reset();
            EngineHost.AndroidSdkInt = 23;
            EngineHost.ShaderLevel = shaderLevel;
            EngineHost.ProcessorCount = cores;
            EngineHost.ProcessorFrequency = mhz;

            QualityHelper.SelectQuality();

            Assert.Equal(expected, QualityHelper.DeviceQuality);
        }

        /// <summary>
        /// Exact models and family prefixes map to levels; lowercase iphone4,1 gives iOSHigh while
        /// iPhone4,1 gives iOSLow, and x86_64 falls to iOSBad.
        /// </summary>
        [Theory]
        [InlineData("iPhone3,1", QualityLevels.iOSBad)]
        [InlineData("iPhone4,1", QualityLevels.iOSLow)]
        [InlineData("iPhone6,2", QualityLevels.iOSMiddle)]
        [InlineData("iPhone10,3", QualityLevels.iOSHigh)]
        [InlineData("iPod4,1", QualityLevels.iOSBad)]
        [InlineData("iPod9,1", QualityLevels.iOSMiddle)]
        [InlineData("iPad2,7", QualityLevels.iOSLow)]
        [InlineData("iPad4,4", QualityLevels.iOSMiddle)]
        [InlineData("iPad8,1", QualityLevels.iOSHigh)]
        [InlineData("AppleTV3,2", QualityLevels.iOSBad)]
        [InlineData("x86_64", QualityLevels.iOSBad)]
        [InlineData("iphone4,1", QualityLevels.iOSHigh)]
        public void IPhonePlatformTypeTakesExactModelsThenFamilies(string model, QualityLevels expected)
        {
            // IPhonePlatformType is called directly on the string, so no engine reset or setup
            // runs first.
            Assert.Equal(expected, QualityHelper.IPhonePlatformType(model));
        }
    }
}
