/*
 * Exception for activation failures, built from a plain message or from a format string with
 * arguments, optionally wrapping an inner exception.
 */
using System;

namespace SelsaRen.Common.SourceControl.Interfaces.Exceptions
{
    public class ActivationException : Exception
    {
        public ActivationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Formatting runs in the constructor, so a malformed format or a missing argument throws
        /// FormatException here instead.
        /// </summary>
        public ActivationException(string format, params object[] args)
            : base(string.Format(format, args))
        {
        }

        public ActivationException(string message)
            : base(message)
        {
        }

        public ActivationException(string format, Exception innerException, params object[] args)
            : base(string.Format(format, args), innerException)
        {
        }
    }
}
