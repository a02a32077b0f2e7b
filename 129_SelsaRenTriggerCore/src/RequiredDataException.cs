using System;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Missing required data exception
    /// </summary>
    public class RequiredDataException : ApplicationException
    {
        /// <summary>
        /// Constructor for required data exception
        /// </summary>
        /// <param name="message">The exception message</param>
        public RequiredDataException(string message) : base(message)
        {
        }
    }
}
