using System;
using SelsaRen.Trigger.Core.Properties;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Bad file format exception
    /// </summary>
    public class BadFileFormatException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="InnerException">The inner exception</param>
        public BadFileFormatException(Exception InnerException)
            : base(strings.ExceptionBadFileFormat, InnerException)
        {
        }
    }
}
