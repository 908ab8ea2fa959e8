namespace DRATEREX.IAP.Overlay.Data {
	/// <summary>
	/// The backend sends these as numbers; no value is named in the module.
	/// </summary>
	public enum ItemSize {
	}

	public enum ItemType {
	}

	public enum ABTesting {
	}

	/// <summary>
	/// A class, so a loading result without an error holds null.
	/// </summary>
	public class LoadingError {
	}
}
