/*
 * An exception that carries an integer Number along with its message and the inner exception that
 * caused it.
 */
using System;

namespace SelsaRen.Discover.UI.Extensions
{
    public class ServerInstanceException : Exception
    {
        public int Number { get; set; }

        public ServerInstanceException(string message, int number, Exception innerException)
            : base(message, innerException)
        {
            this.Number = number;
        }
    }
}
