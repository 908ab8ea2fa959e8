/*
 * Exception with a fixed message reporting a failure while fetching a UIItem element.
 */
using System;
namespace DRATEREX.IAP.Exceptions {
    public class DataFetchingException : Exception {
        public override string Message {
            get {
                return "An error happened when fetching a UIItem element.";
            }
        }
    }
}
