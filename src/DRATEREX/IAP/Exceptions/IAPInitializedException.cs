/*
 * Exception with a fixed message reporting that IAP was already initialized.
 */
using System;
namespace DRATEREX.IAP.Exceptions {
    public class IAPInitializedException : Exception {
        public override string Message {
            get {
                return "IAP was already initialized.";
            }
        }
    }
}
