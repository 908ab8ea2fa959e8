namespace DRATEREX.IAP.Overlay.Data {
    /// <summary>
    /// Process data after loading and the associated error if - for example - there is invalid data
    /// </summary>
    public class BackendDataLoadingResult {
        #region Constructors

        /// <summary>
        /// Either argument may be null, so a caller checks LoadingError before trusting
        /// BackendData.
        /// </summary>
        public BackendDataLoadingResult(IAPBackendData backendData, LoadingError loadingError) {
            BackendData = backendData;
            LoadingError = loadingError;
        }

        #endregion

        #region Public properties

        public readonly IAPBackendData BackendData;
        public readonly LoadingError LoadingError;

        #endregion
    }
}
