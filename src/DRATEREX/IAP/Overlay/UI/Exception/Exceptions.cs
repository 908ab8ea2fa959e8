/*
 * Declares two parameterless exceptions with fixed Message text: one for operations attempted
 * before backend data arrives, one for changing lock settings while open.
 */
using System;

namespace DRATEREX.IAP.Overlay.UI.Exception
{
    /// <summary>
    /// The base type is written as System.Exception because this namespace is itself named
    /// Exception.
    /// </summary>
    public class BackendDataNotReceivedException : System.Exception
    {
        public BackendDataNotReceivedException() { }

        public override string Message
        {
            get { return "The backend data was not received. Operation forbidden."; }
        }
    }


    public class LockedOpenException : System.Exception
    {
        public LockedOpenException() { }

        public override string Message
        {
            get { return "Lock settings cannot be changed while opened."; }
        }
    }
}
