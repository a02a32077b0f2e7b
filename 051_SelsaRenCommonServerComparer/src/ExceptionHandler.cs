using System;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Exception handler
    /// </summary>
    public class ExceptionHandler
    {
        /// <summary>
        /// Gets or sets a value indicating whether exceptions needs to be supressed or not.
        /// <para>If set to true exceptions will be written to the <see cref="SelsaRen.Common.Logging.Logger"/></para>
        /// </summary>
        public static bool SupressExceptions { get; set; } = true;

        /// <summary>
        /// The exception is always logged first; it is rethrown only when SupressExceptions is
        /// false.
        /// </summary>
        public static void Handle(Exception ex)
        {
            SelsaRen.Common.Logging.Logger.Exception(ex);
            if (!SupressExceptions)
            {
                // "throw ex" resets the stack trace to this method.
                throw ex;
            }
        }
    }
}
