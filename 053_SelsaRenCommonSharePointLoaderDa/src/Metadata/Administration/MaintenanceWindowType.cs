/*
 * Two maintenance window kinds: MaintenancePlanned is 0 and MaintenanceWarning is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum MaintenanceWindowType
    {
        MaintenancePlanned,
        MaintenanceWarning
    }
}
