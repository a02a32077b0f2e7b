/*
 * Exception raised when metadata retrieval fails, wrapping the cause. Its message is a resource
 * pattern filled with the server and database names.
 */
using System;
using SelsaRen.SourceControl.Ssms.Properties;

namespace SelsaRen.SourceControl.Ssms.SqlMetadata
{
    internal class MetadataLoadException : Exception
    {
        public MetadataLoadException(string serverName, string databaseName, Exception innerException)
            : base(GetErrorMessage(serverName, databaseName), innerException)
        {
        }

        static string GetErrorMessage(string serverName, string databaseName)
        {
            // Server name fills placeholder {0} and database name fills {1} of the resource
            // pattern.
            return string.Format(GuiStrings.ERROR_DURING_RETRIEVING_METADATA, serverName, databaseName);
        }
    }
}
