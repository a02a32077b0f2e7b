/*
 * Wraps client request service settings and exposes the size limits for parsing and receiving
 * messages and the thresholds for verbose logging of execution time and SQL queries.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class ClientRequestServiceSettings : AutoSerializingBaseItem
    {
        public ClientRequestServiceSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        /// <summary>
        /// All four setters are public, so any caller may change these values.
        /// </summary>
        public int ExecutionTimeVerboseLoggingThreshold { get; set; }

        public int MaxParseMessageSize { get; set; }

        public int MaxReceivedMessageSize { get; set; }
        
        public int SqlQueryVerboseLoggingThreshold { get; set; }

        #endregion
    }
}
