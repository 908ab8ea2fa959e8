/*
 * Exception for JSON conversion failures; its message appends the caller-supplied detail after a
 * fixed header line.
 */
using System;
using DRATEREX.IAP.Base;

namespace DRATEREX.IAP.Overlay.Data {
	public class FailedJSONConversionException : Exception {
		private readonly string _subMessage;

		public FailedJSONConversionException(string subMessage) {
			_subMessage = subMessage;
		}

		public override string Message {
			get { return "Converting to or from JSON failed : \n" + _subMessage; }
		}
	}
}
