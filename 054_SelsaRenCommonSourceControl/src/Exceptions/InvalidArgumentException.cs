#region

using SelsaRen.Common.SourceControl.Properties;
using System;

#endregion

namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Exception represents argument exception. 
    /// </summary>
    public class InvalidArgumentException : SourceControlException
    {
        /// <summary>
        /// Initialize InvalidArgumentException with message.
        /// </summary>
        /// <param name="message">Exception description</param>
        /// <param name="innerException">Inner exception</param>
        public InvalidArgumentException(string message, Exception innerException) : base(message, innerException) {}

        /// <summary>
        /// Initialize InvalidArgumentException with formated description.
        /// </summary>
        /// <param name="format">Description format</param>
        /// <param name="args">Argument to place in format string</param>
        public InvalidArgumentException(string format, params object[] args) : base(format, args) {}

        /// <summary>
        /// Initialize InvalidArgumentException with formated description and inner exception.
        /// </summary>
        /// <param name="format">Description format</param>
        /// <param name="innerException">Inner exception</param>
        /// <param name="args">Argument to place in format string</param>
        public InvalidArgumentException(string format, Exception innerException, params object[] args) : base(format, innerException, args) {}

        /// <summary>
        /// Initialize InvalidArgumentException with message.
        /// </summary>
        /// <param name="message">Exception description</param>
        public InvalidArgumentException(string message) : base(message) {}
    }
}
