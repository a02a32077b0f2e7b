using SelsaRen.Common.SourceControl.Exceptions;

namespace SelsaRen.SourceControl.Git.Exceptions
{
    /// <summary>
    /// Exception that indicates that wrongly sent parameter
    /// </summary>
    public class InvalidArgumentException: SourceControlException
    {
        /// <summary>
        /// The constructor accept the message about the exception
        /// </summary>
        /// <param name="message">Exception message</param>
        public InvalidArgumentException(string message) : base(message)
        {
        }
        /// <summary>
        /// The constructor accept the message as a string format and set of parameters
        /// </summary>
        /// <param name="format">Exception message</param>
        /// <param name="args">Additional parameters</param>
        public InvalidArgumentException(string format, params object[] args) : base(format, args)
        {
        }
        /// <summary>
        /// The constructor accepts the message and inner exception which is wrapped by the outer exception
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="innerException">inner exception</param>
        public InvalidArgumentException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
        /// <summary>
        /// The constructor accepts the message as a string format, set of parameters and inner exception which is wrapped by the outer exception
        /// </summary>
        /// <param name="format">Exception message</param>
        /// <param name="innerException">inner exception</param>
        /// <param name="args">Additional parameters</param>
        public InvalidArgumentException(string format, System.Exception innerException, params object[] args) : base(format, innerException, args)
        {
        }
    }
}
