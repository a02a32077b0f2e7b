#region

using System;

#endregion

namespace SelsaRen.Common.SourceControl.Exceptions
{
    /// <summary>
    /// Exception that occures when an error with a label is encountered
    /// </summary>
    public class LabelException : SourceControlException
    {
        /// <summary>
        /// Initialize LabelException with message
        /// </summary>
        /// <param name="message">Exception description</param>
        /// <param name="innerException">Inner exception</param>
        public LabelException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Initialize LabelException with formated message
        /// </summary>
        /// <param name="format">Exception description format</param>
        /// <param name="args">Arguments to place in format string</param>
        public LabelException(string format, params object[] args) : base(format, args) {}
        /// <summary>
        /// Initialize LabelException with message
        /// </summary>
        /// <param name="message">Exception description</param>
        public LabelException(string message) : base(message) { }

        /// <summary>
        /// Initialize LabelException with formated message
        /// </summary>
        /// <param name="format">Exception description format</param>
        /// <param name="innerException">Inner Exception</param>
        /// <param name="args">Arguments to place in format string</param>
        public LabelException(string format, Exception innerException, params object[] args) : base(format, innerException, args) { }
    }
}
