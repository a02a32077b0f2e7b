/*
 * Holds diagnostic logging settings: how many days logs are kept, flood protection, the disk usage
 * limit and its switch, and the log location. Unlike the other settings types it has no base type
 * and no constructor taking a source object, so it is filled only through internal setters.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Monitoring
{
    public  class DiagnosticsServiceSettings
    {
        #region Properties

        public int DaysToKeepLogs { get; internal set; }

        public bool FloodProtectionEnabled { get; internal set; }

        public int LogDiskSpaceUsage { get; internal set; }

        public string LogLocation { get; internal set; }

        public bool LogMaxDiskSpaceUsageEnabled { get; internal set; }

        #endregion
    }
}
