/*
 * Defines a sealed, serializable backup exception for attempts made with too few credentials,
 * created internally either from a message or by wrapping another exception.
 */
namespace SelsaRen.Backup
{
    using System;
    using System.Data.SqlClient;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// The exception that is thrown when insufficient credentials to perform the task are provided.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public sealed class InsufficientCredentialsException : BackupException
    {
        /// <summary>
        /// Copies the wrapped exception's message as its own; a null innerException throws before
        /// the base constructor runs.
        /// </summary>
        internal InsufficientCredentialsException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        internal InsufficientCredentialsException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Rebuilds the exception during deserialization by passing the stored data to the base
        /// class.
        /// </summary>
        protected InsufficientCredentialsException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
