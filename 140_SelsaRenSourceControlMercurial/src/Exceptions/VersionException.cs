using System;
using SelsaRen.Common.SourceControl.Exceptions;

namespace SelsaRen.SourceControl.Mercurial.Exceptions
{
    /// <summary>
    /// Represents an exception which occurs in case where the Mercurial's version is either unknown or too old.
    /// </summary>
    public class VersionException : SourceControlException
    {
        /// <summary>
        /// Initializes a new instance of the SelsaRen.SourceControl.Mercurial.Exceptions.VersionException class
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public VersionException(string message) : base(message) { }
        /// <summary>
        /// Initializes a new instance of the SelsaRen.SourceControl.Mercurial.Exceptions.VersionException class
        /// </summary>
        /// <param name="format">Message template</param>
        /// <param name="args">Message members</param>
        public VersionException(string format, params object[] args) : base(format, args){ }
        /// <summary>
        /// Initializes a new instance of the SelsaRen.SourceControl.Mercurial.Exceptions.VersionException class
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. </param>
        public VersionException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Initializes a new instance of the SelsaRen.SourceControl.Mercurial.Exceptions.VersionException class
        /// </summary>
        /// <param name="format">Message template</param>
        /// <param name="innerException">The exception that is the cause of the current exception. </param>
        /// <param name="args">Message members</param>
        public VersionException(string format, Exception innerException, params object[] args) : base(format, innerException, args) { }
    }
}
