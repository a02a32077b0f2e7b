using System;
using System.Security.Permissions;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines InvalidOperationException class that is used for exceptions regarding wrong operations
    /// </summary>
    [Serializable]
    public class InvalidOperationException : BaseException
    {
        /// <summary>
        /// Constructs InvalidOperationException
        /// </summary>
        public InvalidOperationException()
        {
        }

        /// <summary>
        /// Constructs InvalidOperationException from exception, string and string formatter
        /// </summary>
        /// <param name="format">String that describes exception</param>
        /// <param name="innerException">Reference to the exception that should be chained</param>
        /// <param name="args">Arguments that will be formatted into string</param>
        public InvalidOperationException(String format, Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
        }


        /// <summary>
        /// Constructs InvalidOperationException from exception and string
        /// </summary>
        /// <param name="message">String that describes exception</param>
        /// <param name="innerException">Reference to the exception that should be chained</param>
        public InvalidOperationException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructs InvalidOperationException from string and string formatter
        /// </summary>
        /// <param name="format">String that describes exception</param>
        /// <param name="args">Arguments that will be formatted into string</param>
        public InvalidOperationException(String format, params object[] args)
            : base(format, null, args)
        {
        }


        /// <summary>
        /// Constructs InvalidOperationException from string
        /// </summary>
        /// <param name="message">String that describes exception</param>
        public InvalidOperationException(String message)
            : base(message, null)
        {
        }

        /// <summary>
        /// Constructs InvalidOperationException from serialized information
        /// </summary>
        /// <param name="info">Serialized exception information</param>
        /// <param name="context">Streaming context</param>
        protected InvalidOperationException(System.Runtime.Serialization.SerializationInfo info,
                                            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
