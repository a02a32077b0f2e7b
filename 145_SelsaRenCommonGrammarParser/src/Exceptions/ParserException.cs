using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.GrammarParser.Exceptions
{
  /// <summary>
  /// Defines parser exception.
  /// </summary>
  [Serializable]
  public class ParserException : BaseException
  {
    /// <summary>
    /// Creates the exception with an empty message. With the (string, params object[]) overload, a
    /// lone string argument binds to the plain message constructor, so braces in it are not
    /// formatted. With args present, the format goes through string.Format with the invariant
    /// culture.
    /// </summary>
    public ParserException()
      : base(string.Empty)
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="ParserException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="innerException">The inner exception.</param>
    /// <since>1.2.38</since>
    public ParserException(string message, Exception innerException)
      : base(message, innerException)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ParserException"/> class.
    /// </summary>
    /// <param name="format">The format.</param>
    /// <param name="args">The args.</param>
    /// <since>2.1.3</since>
    public ParserException(string format, params object[] args)
      : base(format, args)
    { 
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ParserException"/> class.
    /// </summary>
    /// <param name="format">The format.</param>
    /// <param name="innerException">The inner exception.</param>
    /// <param name="args">The args.</param>
    /// <since>2.1.3</since>
    public ParserException(string format, Exception innerException, params object[] args) 
      : base(format, innerException, args)
    { 
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ParserException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <since>1.2.38</since>
    public ParserException(string message) 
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
    protected ParserException(SerializationInfo info, StreamingContext context) 
      : base(info, context)
    {}
  }
}
