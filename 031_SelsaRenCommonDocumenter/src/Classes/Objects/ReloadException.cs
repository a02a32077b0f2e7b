/*
 * Signals a failed reload and turns its inner exception into an integer ReturnValue, combining the
 * two exceptions' messages into WarningMessage. The parameterless constructor takes its message
 * from the BreakDocumenting resource, and the protected constructor supports serialization.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Properties;
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// ReloadException class
    /// </summary>
    public class ReloadException : System.Exception
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message to use</param>
        /// <param name="innerException">Inner exception.</param>
        public ReloadException(string message, Exception innerException) : base(message, innerException)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Message to use</param>
        public ReloadException(string message) : base(message)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReloadException() : base(DocCommon.UpdateStrings(strings.BreakDocumenting))
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">Info.</param>
        /// <param name="context">Context.</param>
        protected ReloadException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Wrap true return value.
        /// </summary>
        public int ReturnValue
        {
            get
            {
                // Maps the inner exception type to a code: 21 for NotEnoughRightsException, 15 for
                // OpenConnectionException, and 1 for no inner exception or any other type. The
                // checks use "is", so subclasses of those types get the same code.
                if (InnerException == null)
                {
                    return 1;
                }

                if (InnerException is ReloadingErrorException)
                {
                    return 1;
                }

                if (InnerException is NotEnoughRightsException)
                {
                    return 21;
                }

                if (InnerException is OpenConnectionException)
                {
                    return 15;
                }

                if (InnerException is IncreaseCompatibilityLevelException)
                {
                    return 1;
                }

                return 1;
            }
        }

        /// <summary>
        /// Warning message.
        /// </summary>
        public string WarningMessage
        {
            get
            {
                // Joins the outer and inner messages with a dot. With no inner exception the dot
                // is still added, so the message "Failed" becomes "Failed.".
                return Message + "." + (InnerException != null ? InnerException.Message : string.Empty);
            }
        }
        #endregion
    }
}
