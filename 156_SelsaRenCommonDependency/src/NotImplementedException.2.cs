using System;
using System.Security.Permissions;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines NotImplementedException class that is used for exceptions regarding not implemented features
    /// </summary>
    [Serializable]
    public class NotImplementedException : BaseException
    {
        /// <summary>
        /// Constructs NotImplementedException
        /// </summary>
        public NotImplementedException()
        {
        }

        /// <summary>
        /// Constructs NotImplementedException from exception and string
        /// </summary>
        /// <param name="message">String that describes exception</param>
        /// <param name="innerException">Reference to the exception that should be chained</param>
        public NotImplementedException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructs NotImplementedException from exception, string and string formatter
        /// </summary>
        /// <param name="format">String that describes exception</param>
        /// <param name="innerException">Reference to the exception that should be chained</param>
        /// <param name="args">Arguments that will be formatted into string</param>
        public NotImplementedException(String format, Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
        }

        /// <summary>
        /// Constructs NotImplementedException from string
        /// </summary>
        /// <param name="message">String that describes exception</param>
        public NotImplementedException(String message)
            : base(message, null)
        {
        }

        /// <summary>
        /// Constructs NotImplementedException from string and string formatter
        /// </summary>
        /// <param name="format">String that describes exception</param>
        /// <param name="args">Arguments that will be formatted into string</param>
        public NotImplementedException(String format, params object[] args)
            : base(format, null, args)
        {
        }

        /// <summary>
        /// Constructs NotImplementedException from serialized information
        /// </summary>
        /// <param name="info">Serialized exception information</param>
        /// <param name="context">Streaming context</param>
        protected NotImplementedException(System.Runtime.Serialization.SerializationInfo info,
                                          System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
