using System;

namespace SelsaRen.Comply.Processor.Distributed
{
    /// <summary>
    /// Exceptions when using <see cref="TraceManager"/> class
    /// </summary>
    public class TraceException : Exception
    {
        /// <summary>
        /// Constructs new TraceException instance
        /// </summary>
        public TraceException()
        {
        }

        /// <summary>
        /// Constructs new TraceException instance with specified message
        /// </summary>
        /// <param name="message">Error message</param>
        public TraceException(string message) : base(message) { }
    }
}
