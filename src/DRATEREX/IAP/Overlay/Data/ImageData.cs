namespace DRATEREX.IAP.Overlay.Data {
    /// <summary>
    /// Loaded Image data structure
    /// </summary>
    public class ImageData {
        public readonly object ImageContent;
        /// <summary>
        /// Image URL
        /// </summary>
        public readonly string ImageURL;

        /// <summary>
        /// Both values are stored as given; neither is checked for null here.
        /// </summary>
        public ImageData(object imageContent, string imageURL) {
            ImageContent = imageContent;
            ImageURL = imageURL;
        }
    }
}
