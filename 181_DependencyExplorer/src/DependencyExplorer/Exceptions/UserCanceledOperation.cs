using System;
using System.Runtime.Serialization;

namespace DependencyExplorer.Exceptions
{
    /// <summary>
    /// UserCanceledOperation is used when user clicks cancel in progress bar and any operation is breaking at that moment
    /// </summary>
    [Serializable]
    class UserCanceledOperation : Exception
    {
        /// <summary>
        /// Standard exception constructors. The protected one lets the exception be deserialized,
        /// as [Serializable] requires.
        /// </summary>
        public UserCanceledOperation() { }
        public UserCanceledOperation(string message) : base(message) { }
        public UserCanceledOperation(string message, Exception innerException)
            : base(message, innerException)
        { }
        protected UserCanceledOperation(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
