/*
 * Exception subclass with no members of its own; it wraps a cause with a message.
 */
using System;

namespace SelsaRen.Comply.Installer.Installation.WebConsole
{
    public class IgnorableException : Exception
    {
        public IgnorableException(string message, Exception ex) : base(message, ex)
        {
        }
    }
}
