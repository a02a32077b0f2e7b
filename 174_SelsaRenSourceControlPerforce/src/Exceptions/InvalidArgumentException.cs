/*
 * Exception type for invalid arguments in the Perforce layer; each of its four constructors hands
 * its inputs unchanged to the SourceControlException constructor with the same signature.
 */
using SelsaRen.Common.SourceControl.Exceptions;

namespace SelsaRen.SourceControl.Perforce.Exceptions
{
    internal class InvalidArgumentException : SourceControlException
    {
        public InvalidArgumentException(string message)
            : base(message)
        {
        }

        public InvalidArgumentException(string format, params object[] args)
            : base(format, args)
        {
        }

        public InvalidArgumentException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// The inner exception is passed on alongside the format and its arguments.
        /// </summary>
        public InvalidArgumentException(string format, System.Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
        }
    }
}
