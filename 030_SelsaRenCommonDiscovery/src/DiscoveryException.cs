/*
 * Exception type that holds a message and, optionally, the exception that caused it.
 */
namespace SelsaRen.Common.Discovery
{
    using System;

    public class DiscoveryException : Exception
    {
        public DiscoveryException(string msg)
            : base(msg)
        {
        }

        /// <summary>
        /// Keeps the causing exception reachable through InnerException.
        /// </summary>
        public DiscoveryException(string msg, Exception innerException)
            : base(msg, innerException)
        {
        }
    }
}
