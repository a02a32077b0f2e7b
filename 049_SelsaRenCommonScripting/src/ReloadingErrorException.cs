using System;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Custom exception that may throw when reloading database objects.
    /// </summary>
    [Serializable()]
    public sealed class ReloadingErrorException : ApplicationException
    {
        /// <summary>
        /// Create new instance of the ReloadingErrorException class.
        /// </summary>
        /// <param name="operation">Operation that caused the exception</param>
        public ReloadingErrorException(string operation)
            : base(operation)
        {
        }

        /// <summary>
        /// Create new instance of the ReloadingErrorException class.
        /// </summary>
        /// <param name="operation">Operation that caused the exception</param>
        /// <param name="innerException">Inner exception</param>
        internal ReloadingErrorException(string operation, Exception innerException)
            : base(string.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.ERROR_LOADING_OBJECTS, operation, innerException.Message), innerException)
        {
        }
    }
}
