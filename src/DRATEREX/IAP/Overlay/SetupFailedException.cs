/*
 * Wraps an InitializeIAPBaseError in a throwable exception, so callers can read the failure
 * through Error and see it in Message.
 */
using System;
using DRATEREX.IAP.Base;

namespace DRATEREX.IAP.Overlay
{
    public class SetupFailedException : Exception
    {
        private readonly InitializeIAPBaseError _error;

        public SetupFailedException(InitializeIAPBaseError error)
        {
            _error = error;
        }

        public InitializeIAPBaseError Error
        {
            get { return _error; }
        }
        
        public override string Message
        {
            // Message is built on every read from the error's string form, not passed to the base
            // constructor.
            get { return "IAP Base initialization failed with error " + _error; }
        }
    }
}
