using System;

namespace SelsaRen.SourceControl.Ssms.SqlMetadata
{
    /// <summary>
    /// This exception is raised when something goes wrong during retrieval of object metadata.
    /// </summary>
    internal class MetadataLoadException : Exception
    {
        /// <summary>
        /// This exception is raised when something goes wrong during retrieval of object metadata.
        /// </summary>
        /// <param name="serverName">The server name the exception happened for.</param>
        /// <param name="databaseName">Databse name the exception happened for.</param>
        /// <param name="innerException">Ibnerexception.</param>
        public MetadataLoadException(string serverName, string databaseName, Exception innerException)
            : base(GetErrorMessage(serverName, databaseName), innerException)
        {
        }

        /// <summary>
        /// Must be static: it runs inside the base-constructor call, before the instance exists, so
        /// it can only use its arguments.
        /// </summary>
        private static string GetErrorMessage(string serverName, string databaseName)
        {
            // The format string takes server name as {0} and database name as {1}; null arguments
            // format as empty text rather than throwing.
            return
                string.Format(Properties.GuiStrings.ERROR_DURING_RETRIEVING_METADATA, serverName, databaseName);
        }
    }

    /// <summary>
    /// This exception is raised when decryption fails.
    /// </summary>
    internal class DecryptionFailedException : Exception
    {
        /// <summary>
        /// This exception is raised when decryption fails.
        /// </summary>
        public DecryptionFailedException(Exception innerException)
            : base("Could not create decryptor", innerException)
        {
        }

        /// <summary>
        /// This exception is raised when decryption fails.
        /// </summary>
        /// <param name="innerException">The innerexception.</param>
        /// <param name="objectName">The name of the object that could not be decrypted.</param>
        public DecryptionFailedException(string objectName, Exception innerException)
            : base(GetErrorMessage(objectName), innerException)
        {
        }

        /// <summary>
        /// Static for the same reason as in MetadataLoadException: the message is built before the
        /// base constructor runs.
        /// </summary>
        static string GetErrorMessage(string objectName)
        {
            // The object name fills {0}; this overload's message names the object, unlike the
            // fixed-text constructor above.
            return
                string.Format(Properties.GuiStrings.ERROR_DURING_DECRYPT, objectName);
        }
    }
}
