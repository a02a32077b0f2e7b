/*
 * Declares delegate types only, so callers supply the data fetching and metric lookup. Two fetch
 * SQL query results with report parameters, one returns a server detail object, and two map metric
 * IDs to names and back.
 */
using System.Collections.Generic;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public delegate List<Dictionary<string, object>> FetchDataAsDictionariesDelegate(
        string ardlSqlQuery, Dictionary<string, object> reportParameters, bool addRowNumber);
    public delegate List<object[]> FetchDataDelegate(
        string ardlSqlQuery, Dictionary<string, object> reportParameters, bool addHeaderRow);

    public delegate object FetchServerDetailDeleagte(MonitorServer server, System.Guid measurementId);
    public delegate string ResolveMetricIdDelegate(System.Guid metricId);
    public delegate System.Guid ResolveMetricNameDelegate(string metricName);
}
