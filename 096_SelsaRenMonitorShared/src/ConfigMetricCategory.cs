/*
 * Categories a configured metric can belong to, from System to SQLStatistics.
 */
namespace SelsaRen.Monitor.Shared
{
    public enum ConfigMetricCategory
    {
        System,
        SQLServer,
        Database,
        Cluster,
        Instance,
        Resource,
        SQLStatistics
    }
}
