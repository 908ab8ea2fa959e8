/*
 * Defines permission status values and string identifiers for device permissions. Identifiers
 * prefixed IOS or Android apply to one platform, while Camera and Microphone carry no prefix.
 */
namespace DRATEREX.Permissions {
    public enum DPPermissionStatus
    {
        Authorized,
        Denied,
        NotDetermined,
        Restricted,
        Provisional
    }

    /// <summary>
    /// Device Permission types.
    /// </summary>
    public static class DPPermissionType
    {
        public const string Camera = "CAMERA";
        /// <summary>
        /// The value is the audio recording permission name, not a microphone name.
        /// </summary>
        public const string Microphone = "RECORD_AUDIO";
        public const string IOSPhotoLibrary = "PhotoLibrary";
        public const string IOSNotification = "Notification";
        public const string AndroidWriteExternalStorage = "WRITE_EXTERNAL_STORAGE";
        public const string AndroidReadExternalStorage = "READ_EXTERNAL_STORAGE";
    }
}
