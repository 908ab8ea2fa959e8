namespace DRATEREX.IAP.Overlay
{
    /// <summary>
    /// The overlay's shared services. Inside DRATEREX.IAP.Overlay and below, the name IAP means this class.
    /// </summary>
    public static class IAP
    {
        /// <summary>
        /// Starts as a disabled InternalLogger, so nothing is written until it is replaced.
        /// </summary>
        public static ILogger Logger { get; set; } = new InternalLogger();
    }
}
