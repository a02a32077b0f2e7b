/*
 * Has two values, 0 and 1, and each can also be reached by a second alias name.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public enum MaintenanceDisabling
    {
        DisableMonitoring = 0,
        DisableAlerting = 1,
        MonitoringDisabling = DisableMonitoring,
        AlertingDisabling = DisableAlerting
    }
}
