/*
 * Wraps usage settings and exposes the log file directory and file count, the logging and
 * processing switches, the start and end times for processing, the recurrence text and the usage
 * identities.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using Microsoft.SharePoint.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class UsageSettings : BaseMetadata
    {
        #region Constructor

        public UsageSettings(object spObject) : base(spObject)
        {
           
        }

        #endregion

        #region Properties

        public string LogFilesDirectory { get; internal set; }

        public bool LoggingEnabled { get; internal set; }

        public uint NumberLogFiles { get; internal set; }

        public DateTime ProcessingEndTime { get; internal set; }

        public DateTime ProcessingStartTime { get; internal set; }

        public string Recurrence { get; internal set; }

        /// <summary>
        /// UsageIdentities is a single BaseMetadata, not a list.
        /// </summary>
        public BaseMetadata UsageIdentities { get; internal set; }
        
        public bool UsageProcessingEnabled { get; internal set; }

        #endregion
    }
}
