/*
 * Exception type raised by the autocomplete components. It carries the standard constructors,
 * including serialization support, plus an internal one that rewraps another exception.
 */
using System;
using System.Runtime.Serialization;


namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
    [Serializable]
    public class AutocompleteException : Exception
    {
        #region Constructors

        public AutocompleteException()
        {
        }

        public AutocompleteException(string message) 
            : base(message)
        {
        }

        protected AutocompleteException(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
        }

        /// <summary>
        /// This constructor takes the wrapped exception's message and its inner exception, so the
        /// passed exception itself does not appear in the InnerException chain.
        /// </summary>
        internal AutocompleteException(Exception innerException) : 
            base(innerException.Message, innerException.InnerException)
        {
        }

        public AutocompleteException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }
        #endregion


    }
}
