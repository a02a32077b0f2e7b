namespace SelsaRen.Backup
{
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Special exception which will be thrown when BCP process fails to backup system's tables and SQL Server could not be started.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public sealed class SsaFailedException : BackupException
    {
        /// <summary>
        /// Takes its message separately, so unlike its sibling exceptions the text is not copied
        /// from innerException.
        /// </summary>
        internal SsaFailedException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        internal SsaFailedException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Deserialization constructor required by [Serializable].
        /// </summary>
        protected SsaFailedException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
