/*
 * Defines string keys for looking up runtime build settings. The keys fall into build information,
 * base switches and per-feature flags, and each flag is followed by that feature's version, API
 * version and identifier settings. Only constants are declared here, so code that reads settings
 * must refer to these names to get the exact key strings.
 */
namespace DRATEREX.Base.Data
{
	public static class DPBaseRuntimeKeysData
	{
		public const string commitID = "commitID"; 
		public const string platform = "platform"; 
		public const string planName = "planName"; 
		public const string buildEnvironment = "buildEnvironment"; 

		/// <summary>
		/// Base switches that turn off outgoing traffic or the parents lock, or force test mode on,
		/// independently of any feature flag.
		/// </summary>
		public const string baseKillOutgoingTraffic = "baseKillOutgoingTraffic";
		public const string baseKillParentsLock = "baseKillParentsLock";
		public const string baseForceTestModeOn = "baseForceTestModeOn";

		/// <summary>
		/// Constants indented under an enabled flag are that feature's own settings: here its
		/// versions, the app and account identifiers, and the public and private payment keys.
		/// </summary>
		public const string iapEnabled = "iapEnabled";
			public const string iapVersion = "iapVersion";
			public const string iapApiVersion = "iapApiVersion";
			public const string iapHuaweiAppID = "iapHuaweiAppID";
			public const string iapHuaweiCPID = "iapHuaweiCPID";
			public const string iapHuaweiPublicPaymentKey = "iapHuaweiPublicPaymentKey";
			public const string iapHuaweiPrivatePaymentKey = "iapHuaweiPrivatePaymentKey";

		public const string advertismentEnabled = "advertismentEnabled";
			public const string advertismentUseTestAds = "advertismentUseTestAds";
			public const string advertismentVersion = "advertismentVersion";

		public const string crossPromotionEnabled = "crosspromotionEnabled";
			public const string crossPromotionVersion = "crosspromotionVersion";
			public const string crossPromotionApiVersion = "crossPromotionApiVersion";
			public const string crossPromotionOverlayID = "crossPromotionOverlayID";
			public const string crossPromotion3Enabled = "crosspromotion3Enabled";			

		/// <summary>
		/// One enable flag per analytics provider, plus a push-notification flag; the provider keys
		/// are declared separately below.
		/// </summary>
		public const string analyticsFlurryEnabled = "analyticsFlurryEnabled";
		public const string analyticsLocalyticsEnabled = "analyticsLocalyticsEnabled";
		public const string analyticsUnityEnabled = "analyticsUnityEnabled";
		public const string analyticsLocalyticsPushNotificationsEnabled = "analyticsLocalyticsPushNotificationsEnabled";

		public const string analyticsKeyFlurry = "analyticsKeyFlurry";
		public const string analyticsKeyLocalytics = "analyticsKeyLocalytics";

		public const string interstitialEnabled = "interstitialEnabled";
			public const string interstitialVersion = "interstitialVersion";
			public const string interstitialApiVersion = "interstitialApiVersion";
	}
}
