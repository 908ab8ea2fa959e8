/*
 * Event data carrying an exception; only code in this assembly can create it.
 */
using System;

namespace ZenvoRix.Promises
{
    public class ExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; private set; }

        internal ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }
    }
}
