/*
 * Exception type for authentication failures in the Perforce layer; every constructor passes its
 * arguments unchanged to the matching SourceControlException constructor.
 */
using SelsaRen.Common.SourceControl.Exceptions;

namespace SelsaRen.SourceControl.Perforce.Exceptions
{
    internal class AuthenticationException : SourceControlException
    {
        public AuthenticationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The format string and its arguments go to the base together and are not formatted here.
        /// </summary>
        public AuthenticationException(string format, params object[] args)
            : base(format, args)
        {
        }

        public AuthenticationException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public AuthenticationException(string format, System.Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
        }
    }
}
