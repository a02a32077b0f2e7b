using System;
using SelsaRen.Common.SourceControl.Exceptions;

namespace SelsaRen.SourceControl.Mercurial.Exceptions
{
    /// <summary>
    /// Represents an exception which occurs in case where there has been issues with authentication against the remote repository.
    /// </summary>
    public class AuthenticationException : SourceControlException
    {
        /// <summary>
        /// Initializes a new instance of the SelsaRen.SourceControl.Mercurial.Exceptions.AuthenticationException class
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public AuthenticationException(string message) : base(message) { }
        /// <summary>
        /// Initializes a new instance of the SelsaRen.SourceControl.Mercurial.Exceptions.AuthenticationException class
        /// </summary>
        /// <param name="format">Message template</param>
        /// <param name="args">Message members</param>
        public AuthenticationException(string format, params object[] args) : base(format, args) { }
        /// <summary>
        /// Initializes a new instance of the SelsaRen.SourceControl.Mercurial.Exceptions.AuthenticationException class
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. </param>
        public AuthenticationException(string message, Exception innerException) : base(message, innerException){ }
        /// <summary>
        /// Initializes a new instance of the SelsaRen.SourceControl.Mercurial.Exceptions.AuthenticationException class
        /// </summary>
        /// <param name="format">Message template</param>
        /// <param name="innerException">The exception that is the cause of the current exception. </param>
        /// <param name="args">Message members</param>
        public AuthenticationException(string format, Exception innerException, params object[] args) : base(format, innerException, args) { }
    }
}
