namespace DRATEREX.Deploy.Runtime
{
	/// <summary>
	/// keys that are always available in all projects
	/// </summary>
	public enum CommonRuntimeSettings
	{
		//Base
		VCSVersion,
		/// <summary>
		/// Members take their values from their position (VCSVersion is 0, UnityVersion is 1).
		/// Inserting or reordering members changes every later value.
		/// </summary>
		UnityVersion,
		BuildEnvironment,
		Platform,
		Plan,

		//BuildInfo
		BundleVersion,
		BundleIdentifier,
		BundleVersionCode,

		//External
		IAPEnabled,

		OverlayMode,

		AdvertisementEnabled,

		OBBMode,

		OBBVersion,

		GoogleLVLKey,

		GoogleLVLMod,

		GoogleLVLExp,

		AndroidTargetSDK
	}
}
