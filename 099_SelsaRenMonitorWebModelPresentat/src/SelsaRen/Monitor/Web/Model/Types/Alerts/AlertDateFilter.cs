/*
 * Lists the date filter choices: All 0, LastDay 1, LastWeek 2.
 */
namespace SelsaRen.Monitor.Web.Model.Types.Alerts
{
    public enum AlertDateFilter
    {
        All,
        LastDay,
        LastWeek
    }
}
