/*
 * Exception type for failed Perforce operations; every constructor only delegates to the
 * SourceControlException constructor of the same shape and adds no state.
 */
using SelsaRen.Common.SourceControl.Exceptions;

namespace SelsaRen.SourceControl.Perforce.Exceptions
{
    internal class OperationException : SourceControlException
    {
        public OperationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The arguments are forwarded with the format, not applied here.
        /// </summary>
        public OperationException(string format, params object[] args)
            : base(format, args)
        {
        }

        public OperationException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public OperationException(string format, System.Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
        }
    }
}
