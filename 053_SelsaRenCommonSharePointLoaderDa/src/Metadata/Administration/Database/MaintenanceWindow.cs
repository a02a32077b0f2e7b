using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    public class MaintenanceWindow : BaseMetadata
    {
        /// <summary>
        /// MaintenanceType is left at its default until this assembly sets it.
        /// </summary>
        internal MaintenanceWindow(object spObject) : base(spObject)
        {
        }

        //
        // Summary:
        //     Gets specific type of this maintenance window.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.MaintenanceWindowType
        public MaintenanceWindowType MaintenanceType { get; internal set; }
    }
}
