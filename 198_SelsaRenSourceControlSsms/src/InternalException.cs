using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace SelsaRen.SourceControl.Ssms
{
    /// <summary>
    /// Exception is thrown when an unexpected internal error occurs.
    /// It should indicate inconsistent state or a failed assertion.
    /// </summary>
    [Serializable]
    public class InternalException : Exception {

    /// <summary>
    /// Constructs a new instance of the InternalException class.
    /// </summary>
    public InternalException() : base() {
    }

    /// <summary>
    /// Constructs a new instance of the InternalException class.
    /// </summary>
    /// <param name="message">Error message describing internal error.</param>
    public InternalException(string message) : base(message) {
    }

    /// <summary>
    /// Constructs a new instance of the InternalException class.
    /// </summary>
    /// <param name="info">SerializationInfo object for this exception.</param>
    /// <param name="context">StreamingContext object for this exception.</param>
    protected InternalException(SerializationInfo info, StreamingContext context) :
      base(info, context) {
    }

    /// <summary>
    /// Constructs a new instance of the InternalException class.
    /// </summary>
    /// <param name="format">The format string for the internal error message.</param>
    /// <param name="args">The arguments to the format.</param>
    public InternalException(string format, params object[] args) :
      this(string.Format(CultureInfo.InvariantCulture, format, args)) {
    }

    /// <summary>
    /// Constructs a new instance of the InternalException class.
    /// </summary>
    /// <param name="innerException">Inner exception that triggered this one.</param>
    public InternalException(Exception innerException) : 
      base(innerException.Message, innerException) {
    }

    /// <summary>
    /// Constructs a new instance of the InternalException class.
    /// </summary>
    /// <param name="message">Error message.</param>
    /// <param name="innerException">Inner exception that triggered this one.</param>
    public InternalException(string message, Exception innerException) : 
      base(message, innerException) {
    }

    /// <summary>
    /// Constructs a new instance of the InternalException class.
    /// </summary>
    /// <param name="format">The format string for the internal error message.</param>
    /// <param name="innerException">Inner exception that triggered this one.</param>
    /// <param name="args">The arguments to the format.</param>
    public InternalException( string format, Exception innerException, 
            params object[] args) : 
      this( string.Format( CultureInfo.InvariantCulture, 
       format, args), innerException) 
    {
    }

    }
}
