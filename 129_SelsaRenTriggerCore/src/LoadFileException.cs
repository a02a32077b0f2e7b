using System;
using SelsaRen.Trigger.Core.Properties;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Load file exception
    /// </summary>
    public class LoadFileException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="InnerException">The inner exception</param>
        public LoadFileException(Exception InnerException)
            : base(strings.ExceptionLoadFile, InnerException)
        {
        }
    }
}
