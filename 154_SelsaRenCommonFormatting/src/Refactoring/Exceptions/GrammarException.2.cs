using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Exceptions
{
    /// <summary>Gramar exception.</summary>
    [Serializable]
    public class GrammarException : RefactoringException
    {
        /// <summary>
        /// This can be null when the exception was built from a message alone rather than from a
        /// GrammarError.
        /// </summary>
        private readonly GrammarError grammarError;

        public GrammarException() {}

		public GrammarException(string message) : base(message) {}

        /// <summary>
        /// Creates a new instance of <see cref="GrammarException"/> with a specified <see cref="GrammarError"/>.
        /// </summary>
        /// <param name="grammarError">The <see cref="GrammarError"/> associated with this <see cref="GrammarException"/>.</param>
        /// <exception cref="ArgumentNullException"><b>grammarError</b> is <c>null</c>.</exception>
        public GrammarException(GrammarError grammarError)
            : base(grammarError != null ? grammarError.Message : null)
        {

            if (grammarError == null)
                throw new ArgumentNullException("grammarError");

            this.grammarError = grammarError;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrammarException"/> class with serialized data.
        /// </summary>
        protected GrammarException(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <summary>
        ///  	Creates a new instance of <see cref="GrammarException"/>.
        /// </summary>
        /// <param name="args">Arguments for the format.</param>
        /// <param name="format">The format of the new <see cref="GrammarException"/>.</param>
        /// <exception cref="FormatException">The format of <b>format</b> is invalid.</exception>
        /// <exception cref="ArgumentNullException"><b>format</b> and/or <b>args</b> are <c>null</c>.</exception>
        public GrammarException(string format, params object[] args)
            : this(String.Format(CultureInfo.InvariantCulture, format, args))  {}

        /// <summary>
        ///  	Creates a new instance of <see cref="GrammarException"/>.
        /// </summary>
        /// <param name="message">The error message describing the <see cref="GrammarException"/>.</param>
        /// <param name="innerException">The inner <see cref="Exception"/> to wrap.</param>
        public GrammarException(string message, Exception innerException)
            : base(message, innerException) { }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="format"></param>
        /// <param name="innerException"></param>
        /// <param name="args"></param>
        public GrammarException(string format, Exception innerException, params object[] args)
            : this(String.Format(CultureInfo.InvariantCulture, format, args), innerException) { }

        /// <summary>
        /// Gets the <see cref="GrammarError"/> for this <see cref="GrammarException"/>.
        /// </summary>
        public GrammarError GrammarError
        {
            get { return grammarError; }
        }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> for the specified context.
        /// </summary>
        /// <exception cref="ArgumentNullException"><b>info</b> is <b>null</b>.</exception>
        /// <exception cref="SecurityException"><b>Serialization error</b> - Stack trace cannot be serialized without reflection permission.</exception>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // The stored value is put under the key "grammarError"; GrammarError must itself be
            // serializable for this call to work.
            info.AddValue("grammarError", grammarError);
            base.GetObjectData(info, context);
        }
    }
}
