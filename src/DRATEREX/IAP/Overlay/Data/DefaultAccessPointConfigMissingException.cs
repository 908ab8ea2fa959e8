using System;

namespace DRATEREX.IAP.Overlay.Data {
	/// <summary>
	/// You need to specify at least the basic access point
	/// </summary>
	public class DefaultAccessPointConfigMissingException : Exception {
		/// <summary>
		/// The message is fixed, so the exception carries no details about which item lacked the
		/// default.
		/// </summary>
		public override string Message {
			get { return "Each Backend Item Data needs at least the default access point : Start"; }
		}
	}
}
