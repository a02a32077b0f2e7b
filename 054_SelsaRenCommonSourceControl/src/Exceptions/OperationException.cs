#region

using System;

#endregion

namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Represent generic Source Control exception
    /// </summary>
    public class OperationException : SourceControlException
    {
        /// <summary>
        /// Initialize OperationException with message
        /// </summary>
        /// <param name="message">Exception description</param>
        /// <param name="innerException">Inner exception</param>
        public OperationException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Initialize OperationException with formated message
        /// </summary>
        /// <param name="format">Exception description format</param>
        /// <param name="args">Arguments to place in format string</param>
        public OperationException(string format, params object[] args) : base(format, args) {}
        /// <summary>
        /// Initialize OperationException with message
        /// </summary>
        /// <param name="message">Exception description</param>
        public OperationException(string message) : base(message) { }

        /// <summary>
        /// Initialize OperationException with formated message
        /// </summary>
        /// <param name="format">Exception description format</param>
        /// <param name="innerException">Inner Exception</param>
        /// <param name="args">Arguments to place in format string</param>
        public OperationException(string format, Exception innerException, params object[] args) : base(format, innerException, args) { }
    }
}
