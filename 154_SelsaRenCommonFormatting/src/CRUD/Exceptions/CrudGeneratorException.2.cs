using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace SelsaRen.Common.Formatting.CRUD.Exceptions
{
    /// <summary>
    /// Represents the exception throw by the CRUD generator.
    /// </summary>
    [Serializable]
    public sealed class CrudGeneratorException : Exception, ISerializable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CrudGeneratorException"/> class.
        /// </summary>
        public CrudGeneratorException() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrudGeneratorException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        public CrudGeneratorException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrudGeneratorException"/> class.
        /// </summary>
        /// <param name="format">Message format.</param>
        /// <param name="args">Message arguments.</param>
        public CrudGeneratorException(string format, params object[] args)
            : this(string.Format(CultureInfo.InvariantCulture, format, args)) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrudGeneratorException"/> class.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="innerException">Inner exception.</param>
        public CrudGeneratorException(string message, Exception innerException)
            : base(message, innerException) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrudGeneratorException"/> class.
        /// </summary>
        /// <param name="format">Message format.</param>
        /// <param name="innerException">Inner exception.</param>
        /// <param name="args">Message arguments.</param>
        public CrudGeneratorException(string format, Exception innerException, params object[] args)
            : this(string.Format(CultureInfo.InvariantCulture, format, args), innerException) { }

        #endregion Constructors
    }
}
