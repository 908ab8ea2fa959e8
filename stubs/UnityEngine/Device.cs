// Stand-in for Unity's SystemInfo, QualitySettings and AndroidJNI, answering from the host's settings (EngineHost.Settings.cs); not Unity's code.
using System;

namespace UnityEngine;

public static class SystemInfo
{
    public static string deviceModel => EngineHost.DeviceModel;
    public static int graphicsShaderLevel => EngineHost.ShaderLevel;
    public static int processorCount => EngineHost.ProcessorCount;
    public static int processorFrequency => EngineHost.ProcessorFrequency;
}

public static class QualitySettings
{
    public static int GetQualityLevel() => EngineHost.S.quality;
}

// Knows android/os/Build$VERSION.SDK_INT only (EngineHost.AndroidSdkInt); anything else, a class name with dots included, is IntPtr.Zero / 0.
public static class AndroidJNI
{
    static readonly IntPtr Version = new IntPtr(1), SdkInt = new IntPtr(2);
    public static IntPtr FindClass(string name) => name == "android/os/Build$VERSION" ? Version : IntPtr.Zero;
    public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) => clazz == Version && name == "SDK_INT" && sig == "I" ? SdkInt : IntPtr.Zero;
    public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) => clazz == Version && fieldID == SdkInt ? EngineHost.AndroidSdkInt : 0;
}
