#region

using System;

#endregion

namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Exception that occured during file system operation
    /// </summary>
    public class FileSystemException : SourceControlException
    {
        /// <summary>
        /// Initialize FileSystemException with message.
        /// </summary>
        /// <param name="message">Exception description</param>
        /// <param name="innerException">Inner exception</param>
        public FileSystemException(string message, Exception innerException) : base(message, innerException) {}

        /// <summary>
        /// Initialize FileSystemException with formated description.
        /// </summary>
        /// <param name="format">Description format</param>
        /// <param name="args">Argument to place in format string</param>
        public FileSystemException(string format, params object[] args) : base(format, args) {}

        /// <summary>
        /// Initialize FileSystemException with message.
        /// </summary>
        /// <param name="message">Exception description</param>
        public FileSystemException(string message) : base(message) {}

        /// <summary>
        /// Initialize FileSystemException with formated description and inner exception.
        /// </summary>
        /// <param name="format">Description format</param>
        /// <param name="innerException">Inner exception</param>
        /// <param name="args">Argument to place in format string</param>
        public FileSystemException(string format, Exception innerException, params object[] args) : base(format, innerException, args) {}
    }
}
