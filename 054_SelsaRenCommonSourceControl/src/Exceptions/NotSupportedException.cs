/*
 * Reports that the current source control provider cannot perform a requested operation, as a
 * SourceControlException. Every constructor passes its arguments straight to the matching base
 * constructor. Within this namespace the unqualified name means this class, not
 * System.NotSupportedException.
 */
using System;


namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Exception specifying a method isn't supported by the current source control provider
    /// </summary>
    public class NotSupportedException : SourceControlException
    {
        public NotSupportedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public NotSupportedException(string format, Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
        }

        public NotSupportedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Format and args are handed on together, so building the message is left to the base
        /// class.
        /// </summary>
        public NotSupportedException(string format, params object[] args)
            : base(format, args)
        {
        }
    }
}
