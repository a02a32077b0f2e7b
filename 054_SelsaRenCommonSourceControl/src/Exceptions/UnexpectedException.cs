/*
 * Represents an undesired state met during source control work, within the SourceControlException
 * family. Its four constructors add no logic and only forward message, format, args or inner
 * exception to the base constructor of the same shape.
 */
using System;


namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Exception specifying something undesired occurred
    /// </summary>
    public class UnexpectedException : SourceControlException
    {
        public UnexpectedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The inner exception sits before the params array, so the format's arguments still follow
        /// it at the end of the call.
        /// </summary>
        public UnexpectedException(string format, Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
        }


        public UnexpectedException(string format, params object[] args)
            : base(format, args)
        {
        }

        public UnexpectedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
