using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace SelsaRen.Common.GrammarParser.Exceptions
{
  /// <summary>
  /// Defines a base exception class.
  /// </summary>
  [Serializable]
  public abstract class BaseException : Exception
  {       
    /// <summary>
    /// Initializes a new instance of the <see cref="BaseException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <since>1.2.38</since>
    protected BaseException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseException"/> class.
    /// </summary>
    /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
    /// <exception cref="T:System.ArgumentNullException">
    /// The <paramref name="info"/> parameter is null.
    /// </exception>
    /// <exception cref="T:System.Runtime.Serialization.SerializationException">
    /// The class name is null or <see cref="P:System.Exception.HResult"/> is zero (0).
    /// </exception><filterpriority>1</filterpriority>
    /// <since>3.0.1</since>
    protected BaseException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseException"/> class.
    /// </summary>
    /// <param name="format">The format.</param>
    /// <param name="args">The args.</param>
    /// <since>1.2.38</since>
    protected BaseException(string format, params object[] args)
      : this(string.Format(CultureInfo.InvariantCulture, format, args))
    { 
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="innerException">The inner exception.</param>
    /// <since>1.2.38</since>
    protected BaseException(string message, Exception innerException)
      : base(message, innerException)
    { 
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseException"/> class.
    /// </summary>
    /// <param name="format">The format.</param>
    /// <param name="innerException">The inner exception.</param>
    /// <param name="args">The args.</param>
    /// <since>1.2.38</since>
    protected BaseException(string format, Exception innerException, params object[] args)
      : this(string.Format(CultureInfo.InvariantCulture, format, args), innerException)
    { 
    }
  }
}
