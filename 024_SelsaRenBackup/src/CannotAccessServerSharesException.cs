namespace SelsaRen.Backup
{
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// The exception that is thrown when there are permissions problems accessing SQL Server's administrative shares.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public sealed class CannotAccessServerSharesException : BackupException
    {
        /// <summary>
        /// Copies the cause's message; a null innerException throws NullReferenceException here,
        /// before the base constructor runs.
        /// </summary>
        internal CannotAccessServerSharesException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        internal CannotAccessServerSharesException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Called when deserializing; all state is restored by BackupException.
        /// </summary>
        protected CannotAccessServerSharesException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
