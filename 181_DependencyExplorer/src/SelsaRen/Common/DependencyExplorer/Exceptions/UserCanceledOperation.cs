/*
 * Exception for an operation the user canceled, offering the standard exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.DependencyExplorer.Exceptions
{
    [Serializable]
    class UserCanceledOperation:Exception
    {
        public UserCanceledOperation() { }

        public UserCanceledOperation(string message) : base(message) { }

        public UserCanceledOperation(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Lets this serializable exception be rebuilt when it is deserialized.
        /// </summary>
        protected UserCanceledOperation(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
