using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.GrammarParser.Exceptions
{
  /// <summary>
  /// Defines invalid argument exception.
  /// </summary>
  [Serializable]
  public class InvalidArgumentException : BaseException
  {
    /// <summary>
    /// Gives an empty message. The other constructors taking format and args pass through
    /// string.Format with the invariant culture, so a format whose placeholders do not match args
    /// throws FormatException while the exception is being built.
    /// </summary>
    public InvalidArgumentException()
      : base(string.Empty)
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidArgumentException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="innerException">The inner exception.</param>
    /// <since>1.2.38</since>
    public InvalidArgumentException(string message, Exception innerException)
      : base(message, innerException)
    { 
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidArgumentException"/> class.
    /// </summary>
    /// <param name="format">The format.</param>
    /// <param name="args">The args.</param>
    /// <since>1.2.38</since>
    public InvalidArgumentException(string format, params object[] args)
      : base(format, args)
    { 
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidArgumentException"/> class.
    /// </summary>
    /// <param name="format">The format.</param>
    /// <param name="innerException">The inner exception.</param>
    /// <param name="args">The args.</param>
    /// <since>1.2.38</since>
    public InvalidArgumentException(string format, Exception innerException, params object[] args)
      : base(format, innerException, args)
    { 
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidArgumentException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <since>1.2.38</since>
    public InvalidArgumentException(string message) 
      : base(message)
    { 
    }
  
    /// <summary>
    /// Initializes a new instance of the <see cref="T:System.ArgumentException"/> class with serialized data.
    /// </summary>
    /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
    /// <exception cref="T:System.ArgumentNullException">
    /// The <paramref name="info"/> parameter is null.
    /// </exception>
    /// <exception cref="T:System.Runtime.Serialization.SerializationException">
    /// The class name is null or <see cref="P:System.Exception.HResult"/> is zero (0).
    /// </exception>
    /// <filterpriority>1</filterpriority>
    /// <since>3.0.1</since>
    protected InvalidArgumentException(SerializationInfo info, StreamingContext context) 
      : base(info, context)
    {}      
  }
}
