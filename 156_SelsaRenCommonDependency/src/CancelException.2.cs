using System;
using System.Security.Permissions;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines CancelException class that is used for exceptions regarding cancel operations
    /// </summary>
    [Serializable]
    public class CancelException : BaseException
    {
        /// <summary>
        /// Constructs CancelException
        /// </summary>
        public CancelException()
        {
        }

        /// <summary>
        /// Constructs CancelException from exception and string
        /// </summary>
        /// <param name="message">String that describes exception</param>
        /// <param name="innerException">Reference to the exception that should be chained</param>
        public CancelException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructs CancelException from string and string formatter
        /// </summary>
        /// <param name="format">String that describes exception</param>
        /// <param name="args">Arguments that will be formatted into string</param>
        public CancelException(String format, params object[] args)
            : base(format, null, args)
        {
        }

        /// <summary>
        /// Constructs CancelException from exception, string and string formatter
        /// </summary>
        /// <param name="format">String that describes exception</param>
        /// <param name="innerException">Reference to the exception that should be chained</param>
        /// <param name="args">Arguments that will be formatted into string</param>
        public CancelException(String format, Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
        }

        /// <summary>
        /// Constructs CancelException from string
        /// </summary>
        /// <param name="message">String that describes exception</param>
        public CancelException(String message)
            : base(message, null)
        {
        }

        /// <summary>
        /// Constructs CancelException from serialized information
        /// </summary>
        /// <param name="info">Serialized exception information</param>
        /// <param name="context">Streaming context</param>
        protected CancelException(System.Runtime.Serialization.SerializationInfo info,
                                  System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
