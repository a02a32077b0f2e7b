/*
 * Lists four named tables, numbered 0 through 3 in declaration order.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.PurgeData
{
    public enum PurgeDataTableSizesEnum
    {
        MonitorAlerts,
        MonitorMeasuredValuesArchive,
        MonitorQueryWaits,
        MonitorDeadlocks
    }
}
