#region

using System;

#endregion

namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Exception that occures when an error with version file is encountered
    /// </summary>
    public class VersionException : SourceControlException
    {
        /// <summary>
        /// Initialize VersionException with message
        /// </summary>
        /// <param name="message">Exception description</param>
        /// <param name="innerException">Inner exception</param>
        public VersionException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Initialize VersionException with formated message
        /// </summary>
        /// <param name="format">Exception description format</param>
        /// <param name="args">Arguments to place in format string</param>
        public VersionException(string format, params object[] args) : base(format, args) {}
        /// <summary>
        /// Initialize VersionException with message
        /// </summary>
        /// <param name="message">Exception description</param>
        public VersionException(string message) : base(message) { }

        /// <summary>
        /// Initialize VersionException with formated message
        /// </summary>
        /// <param name="format">Exception description format</param>
        /// <param name="innerException">Inner Exception</param>
        /// <param name="args">Arguments to place in format string</param>
        public VersionException(string format, Exception innerException, params object[] args) : base(format, innerException, args) { }
    }
}
