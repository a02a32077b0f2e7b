#region

using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Properties;
using System;

#endregion

namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Base exception for Source Control operations.
    /// </summary>
    public abstract class SourceControlException : ApplicationException
    {
        /// <summary>
        /// Initialize SourceControlException with message.
        /// </summary>
        /// <param name="message">Exception description</param>
        protected SourceControlException(string message) : base(message)
        {
            // Every construction writes a trace entry, even when the exception is never thrown. A
            // format string holding braces with no args can make string.Format throw here.
            Logger.Trace(string.Format(Resources.LOGGERGENERATEDEXC, message));
        }

        /// <summary>
        /// Initialize SourceControlException with formatted message.
        /// </summary>
        /// <param name="format">Message format</param>
        /// <param name="args">Arguments to place in format string</param>
        protected SourceControlException(string format, params object[] args) : this(string.Format(format, args)) {}

        /// <summary>
        /// Initialize SourceControlException with message and inner exception description.
        /// </summary>
        /// <param name="message">Exception description</param>
        /// <param name="innerException">Inner exception</param>
        protected SourceControlException(string message, Exception innerException) : base(message, innerException)
        {
            // Reads innerException.Message directly, so a null inner exception throws
            // NullReferenceException from this constructor instead of creating the exception.
            Logger.Trace(string.Format(Resources.LOGGERGENERATEDINNEREXC, message, innerException.Message));
        }

        /// <summary>
        /// Initialize SourceControlException with formatted message.
        /// </summary>
        /// <param name="format">Message format</param>
        /// <param name="innerException">Inner exception</param>
        /// <param name="args">Arguments to place in format string</param>
        protected SourceControlException(string format, Exception innerException, params object[] args) : this(string.Format(format, args), innerException) {}
    }
}
