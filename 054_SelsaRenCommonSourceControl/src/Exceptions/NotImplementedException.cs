/*
 * Marks a source control operation that has no implementation as a SourceControlException. Each
 * constructor hands its arguments unchanged to the base constructor with the same parameters.
 * Inside this namespace the bare name binds to this class rather than
 * System.NotImplementedException.
 */
using System;


namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Exception specifying a method hasn't been implemented yet
    /// </summary>
    public class NotImplementedException : SourceControlException
    {
        public NotImplementedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// The format string, inner exception and args all reach the base class, which decides how
        /// they combine into the message.
        /// </summary>
        public NotImplementedException(string format, Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
        }

        public NotImplementedException(string message)
            : base(message)
        {
        }

        public NotImplementedException(string format, params object[] args)
            : base(format, args)
        {
        }
    }
}
