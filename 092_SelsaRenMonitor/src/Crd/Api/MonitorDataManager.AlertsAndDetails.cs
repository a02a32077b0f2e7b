/*
 * Stores and queries monitoring alerts in the SelsaRen.MonitorAlerts table, and runs on-demand
 * measurement queries against monitored SQL Server instances. Alert methods each open a
 * monitoring-database connection through SharedHelpers and dispose it when they finish. Several of
 * them call table-valued functions or a stored procedure, and pass list filters as space-separated
 * strings. The measurement methods run the SQL text held in a measurement's Tag on a server
 * connection and turn the first returned value into a string, mostly through MeasureInstant.
 * QueryAllSourceDetails keeps those values in MonitorCache.Cache.InstantMeasurements, keyed by
 * source and measurement, and re-queries entries that are stale or empty.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using System.Linq;

using System.Data.SqlClient;

using SelsaRen.Monitoring.Dapper;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;

using SelsaRen.Common.Logging;
 
namespace SelsaRen.Monitor.Crd.Api
{
    public static partial class MonitorDataManager
    {
        /// <summary>
        /// Returns the alert row with the given id, or null when no row matches. Any query or
        /// connection error is logged and also gives null, so callers cannot tell a missing alert
        /// from a failure.
        /// </summary>
        public static MonitorAlert GetAlertById(Guid alertId)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
                try
                {
                    // NOLOCK lets this read rows that other transactions have not yet committed,
                    // so it does not wait on their locks.
                    return conn.Query<MonitorAlert>("SELECT * FROM  SelsaRen.MonitorAlerts WITH (NOLOCK) WHERE Id = @Id", new { Id = alertId })
                        .FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    return null;
                }
        }

        /// <summary>
        /// Removes every alert raised for the source, whatever its measurement or state. Errors are
        /// not caught and reach the caller.
        /// </summary>
        public static void DeleteAlertsBySource(Guid sourceId)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                conn.Execute("DELETE FROM SelsaRen.MonitorAlerts WHERE SourceId=@SourceId",
                    new { SourceId = sourceId });
            }
        }

        /// <summary>
        /// Removes every alert for the measurement across all sources. As with the source variant,
        /// errors reach the caller.
        /// </summary>
        public static void DeleteAlertsByMeasurementId(Guid measurementId)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                conn.Execute("DELETE FROM SelsaRen.MonitorAlerts WHERE MeasurementId=@MeasurementId",
                    new { MeasurementId = measurementId });
            }
        }

        /// <summary>
        /// Each tuple is read as (source id, measurement id). The method runs one query per tuple
        /// and concatenates the rows, so an empty list gives an empty result without querying.
        /// </summary>
        public static IEnumerable<MonitorAlertData> GetLatestAlertsData(DateTimeOffset dateTime, List<Tuple<Guid, Guid>> sources)
        {
            var data = new List<MonitorAlertData>();
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())

            {
                foreach (var source in sources)
                {
                    // The function window runs from two days before to one day after the dateTime
                    // argument, not the alert's own time. Milliseconds are stripped from
                    // MeasuredAt before the <= TimeRaised test, so a value measured at
                    // 10:00:00.900 still matches an alert raised at 10:00:00. CROSS APPLY drops
                    // any alert that has no such value. Alerts count only when raised strictly
                    // after dateTime, for the given source or for any source that is an index id.
                    var result = conn.Query<MonitorAlertData>(@"SELECT A.[Severity],
                                 A.[TimeRaised],
                                 M.[Value],
                                 A.[MeasurementId],
                                 A.[SourceId],
                                 M.[WaitTypeId]
                          FROM [SelsaRen].[MonitorAlerts] AS A WITH (NOLOCK) 
                          CROSS APPLY 
                          (
                              SELECT TOP 1 [Value], [WaitTypeId]
                              FROM [SelsaRen].[fnMeasuredValues](DATEADD(DAY, -2, @TimeRaised), DATEADD(DAY, 1, @TimeRaised), @SourceId, @MeasurementId)
                              WHERE [GroupId] = A.[MeasuredValueId]
                                AND DATEADD(MILLISECOND, -DATEPART(MILLISECOND, [MeasuredAt]), [MeasuredAt]) <= A.[TimeRaised]
                              ORDER BY [MeasuredAt] DESC
                          ) AS M
                          WHERE (A.[SourceId] = @SourceId OR A.[SourceId] IN (SELECT I.[Id] FROM [SelsaRen].[MonitorIndexes] AS I))
                            AND  A.[MeasurementId] = @MeasurementId AND A.[TimeRaised] > @TimeRaised", new { TimeRaised = dateTime, SourceId = source.Item1, MeasurementId = source.Item2});
                    data.AddRange(result);
                }
            }
            return data;

        }

        /// <summary>
        /// Each view supplies SourceId, MeasurementId, FromTime and ToTime by property name, and
        /// its alerts are deleted within that inclusive time range. It returns true once every
        /// statement has run; an exception stops the loop and leaves the earlier deletes in place.
        /// </summary>
        public static bool DeleteSelectedAlerts(IEnumerable<MonitorAlertView> alerts)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                var sql =
                    "DELETE FROM SelsaRen.MonitorAlerts WHERE SourceId=@SourceId AND MeasurementId=@MeasurementId AND TimeRaised >= @FromTime AND TimeRaised <= @ToTime";
                foreach (var alert in alerts)
                {
                    // One DELETE per selected view on the same open connection, not wrapped in a
                    // transaction.
                    conn.Execute(sql, alert);
                }
                return true;
            }
        }

        /// <summary>
        /// Resolves all given alerts in a single stored procedure call. The procedure receives the
        /// comment, resolve time, state, user and overwrite flag, and the true result only means
        /// the call did not throw.
        /// </summary>
        public static bool ResolveSelectedAlerts(IEnumerable<MonitorAlert> alerts, string comment,
            DateTimeOffset? timeResolved, int state, string user, bool overwriteComment)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                var sql =
                    "EXECUTE [SelsaRen].[sprocResolveMultipleAlerts] @alertIds, @comment, @timeResolved, @state, @userResolved, @overwriteComment";
                // Ids are joined with single spaces, so two alerts become "id1 id2". An empty
                // sequence sends an empty string.
                string ids = string.Join(" ", alerts.Select(a => a.Id));

                conn.Execute(sql, new
                {
                    alertIds = ids,
                    comment = comment,
                    timeResolved = timeResolved,
                    state = state,
                    userResolved = user,
                    overwriteComment = overwriteComment
                });

                return true;
            }
        }

        /// <summary>
        /// Dapper runs the UPDATE once per element, binding each alert's Comment and Id, so every
        /// alert in the sequence has its own comment written.
        /// </summary>
        public static bool SaveComment(IEnumerable<MonitorAlert> alert)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                var sql =
                    "UPDATE SelsaRen.MonitorAlerts SET Comment = @Comment WHERE Id = @Id";
                conn.Execute(sql, alert);
                return true;
            }
        }

        public static bool MarkAlertAsRead(Guid alertId)
        {
            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                var sql =
                    "UPDATE SelsaRen.MonitorAlerts SET Checked = 1 WHERE Id = @Id";
                conn.Execute(sql, new { Id = alertId });
                return true;
            }
        }

        /// <summary>
        /// Every filter is optional. Null ids and dates are sent as SQL NULL, and the function is
        /// expected to treat them as no restriction. Errors are logged and give an empty list
        /// rather than null.
        /// </summary>
        public static IEnumerable<MonitorGroupedAlert> GetGroupedAlerts(
            Guid? groupId = default(Guid?),
            Guid? serverId = default(Guid?),
            List<Guid> measurements = null,
            List<int> states = null,
            List<int> read = null,
            DateTimeOffset? startDate = default(DateTimeOffset?),
            DateTimeOffset? endDate = default(DateTimeOffset?))
        {

            string measruementString = null;
            string statesString = null;
            string readString = null;


            // A null or empty list leaves its string null, so an empty filter list behaves the
            // same as no filter at all. Otherwise the states list [1, 3] is sent as "1 3".
            if (!measurements.IsNullOrEmpty())
            {
                measruementString = string.Join(" ", measurements);
            }

            if (!states.IsNullOrEmpty())
            {
                statesString = string.Join(" ", states);
            }

            if (!read.IsNullOrEmpty())
            {
                readString = string.Join(" ", read);
            }

            string query = "SELECT * FROM [SelsaRen].[fnGetGroupedAlerts](@Group, @Server, @Measurements, @States, @Checked, @StartDate, @EndDate)";


            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())

            {
                try
                {
                    // With its default buffering, Dapper's Query reads all rows before returning,
                    // so the result is still usable after the using block disposes the connection.
                    return conn.Query<MonitorGroupedAlert>(query, new
                    {
                        @Group = groupId,
                        @Server = serverId,
                        @Measurements = measruementString,
                        @States = statesString,
                        @Checked = readString,
                        StartDate = startDate,
                        EndDate = endDate
                    });
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                    return new List<MonitorGroupedAlert>();
                }
            }

        }

        /// <summary>
        /// Lists the individual alerts behind one grouped alert, identified by measurement and
        /// source. Its severities, states and read lists follow the same pattern: null or empty
        /// becomes NULL, and any other list becomes a space-joined string. Errors give an empty
        /// list.
        /// </summary>
        public static IEnumerable<MonitorAlert> GetAllSingleAlertsForGroupedAlert(Guid measurementId, Guid sourceId,
            DateTimeOffset? dateRaised = default(DateTimeOffset?), List<int> severities = null, List<int> states = null,
            List<int> read = null, DateTimeOffset? dateFrom = default(DateTimeOffset?),
            DateTimeOffset? dateTo = default(DateTimeOffset?))
        {
            string statesString = null;
            string readString = null;
            string severitiesString = null;
            if (!states.IsNullOrEmpty())
            {
                statesString = string.Join(" ", states);
            }

            if (!read.IsNullOrEmpty())
            {
                readString = string.Join(" ", read);
            }


            if (!severities.IsNullOrEmpty())
            {
                severitiesString = string.Join(" ", severities);
            }

            string query = "SELECT * FROM [SelsaRen].[fnGetSingleAlertsForGroupedAlert](@MeasurementId, @SourceId, @DateRaised, @States, @Checked, @Severities, @DateFrom, @DateTo)";


            using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())

            {
                try
                {
                    return conn.Query<MonitorAlert>(query, new
                    {
                        @MeasurementId = measurementId,
                        @SourceId = sourceId,
                        @DateRaised = dateRaised,
                        @States = statesString,
                        @Checked = readString,
                        @Severities = severitiesString,
                        @DateFrom = dateFrom,
                        @DateTo = dateTo
                    });
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                    return new List<MonitorAlert>();
                }
            }
        }

        /// <summary>
        /// Looks up the measurement in the cache and queries the server for it right away. Errors
        /// from the lookup or from opening the connection are logged and shown as "N/A". Query
        /// errors inside MeasureInstant give null instead.
        /// </summary>
        public static string FetchServerDetails(MonitorServer server, Guid measurment)
        {
            try
            {
                var msr = MonitorCache.Cache.Measurments.GetById(measurment);
                return QueryServerDetails(server, msr);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return "N/A";
            }
        }

        /// <summary>
        /// Opens the connection only while healthy is still true. A failed open sets healthy to
        /// false through the ref parameter, so the caller's later measurements skip the server
        /// entirely.
        /// </summary>
        public static Tuple<DateTimeOffset, object> QuerySourceDetails(ServerConnection conn, MonitorMeasurement measurement, MonitorServer server, ref bool healthy)
        {


            if (healthy && conn.State != System.Data.ConnectionState.Open)
                try
                {
                    conn.Open();
                }
                catch
                {
                    healthy = false;
                }

            // An unhealthy source passes a null connection, which makes MeasureInstant return null
            // without querying.
            string val = MeasureInstant(healthy ? conn : null, measurement, server);
            // Unhealthy results are stamped with DateTimeOffset.MinValue, which is always more
            // than 12 hours old, so the cache refreshes them on the next call.
            return new Tuple<DateTimeOffset, object>(healthy ? DateTimeOffset.Now : DateTimeOffset.MinValue, val);
        }
        /// <summary>
        /// Returns each requested measurement's latest value for the server, from the cache where
        /// possible. One connection is shared across the loop and its health flag carries from one
        /// measurement to the next. A repeated measurement id makes Dictionary.Add throw, and that
        /// is caught and returns null like any other error.
        /// </summary>
        public static Dictionary<Guid, object> QueryAllSourceDetails(MonitorServer server, List<Guid> measurementIds)
        {
            // A null connection marks the server unhealthy from the start, so every measurement
            // gets a null value and a MinValue timestamp.
            var conn = SharedHelpers.GetOpenServerConnection(server, null, true, 0, false);
            var healthy = conn != null;
            var det = new Dictionary<Guid, object>();
            
            try
            {
                foreach (Guid measurementId in measurementIds)
                {
                    Tuple<DateTimeOffset, object> val;
                    var measureKey = new MeasureKey { SourceId = server.Id, MeasurmentId = measurementId };
                    var measurment = MonitorCache.Cache.Measurments.GetById(measurementId);
                    // A cached entry is kept unless it is stale. A missing entry is queried and
                    // added.
                    if (MonitorCache.Cache.InstantMeasurements.TryGetValue(measureKey, out val))
                    {
                        MonitorCache.Cache.InstantMeasurements.AddOrUpdate(measureKey,
                            val,
                            (k, v) =>
                            {
                                // An entry is re-queried when its timestamp is more than 12 hours
                                // old or its value is null, such as after a failed open. Otherwise
                                // the value read by TryGetValue is stored back unchanged.
                                if (v != null && v.Item1 < DateTimeOffset.Now.AddHours(-12) || v.Item2 == null)
                                {
                                    v = QuerySourceDetails(conn, measurment, server, ref healthy);

                                    return v;
                                }
                                return val;
                            });
                    }
                    else
                    {
                        // If another caller adds the same key first, TryAdd leaves that entry in
                        // place, and the line below reads back the other caller's value.
                        val = QuerySourceDetails(conn, measurment, server, ref healthy);
                        MonitorCache.Cache.InstantMeasurements.TryAdd(measureKey, val);
                    }

                    // The value comes from the cache, not from the local val, so the dictionary
                    // reflects whatever the cache holds after the update.
                    var objectValue = MonitorCache.Cache.InstantMeasurements.Where(x => x.Key.Equals(measureKey))
                        .Select(x => x.Value != null ? x.Value.Item2 : null).First();

                    det.Add(measurementId, objectValue);
                }

                return det;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
            finally
            {
                // Disposes the connection only when it is still healthy and open.
                if (healthy && conn.State == System.Data.ConnectionState.Open)
                    conn.Dispose();
            }
            
        }

        /// <summary>
        /// Opens a fresh server connection and measures one value on it, then disposes the
        /// connection when done.
        /// </summary>
        public static string QueryServerDetails(MonitorServer server, MonitorMeasurement measurement)
        {

            using (var conn = SharedHelpers.GetOpenServerConnection(server, refresh: true))
            {

                return MeasureInstant(conn, measurement, server);
            }
        }

        public static string QueryIndexDetails(MonitorServer server, MonitorDatabase database, MonitorIndex index,
            MonitorMeasurement measurement)
        {


            // The anonymous object exposes TableId and IndexId, so the measurement SQL can refer
            // to @TableId and @IndexId. The connection is opened in the given database.
            var indexParameters = new { index.TableId, index.IndexId };

            using (var conn = SharedHelpers.GetOpenServerConnection(server, database: database, refresh: true))
            {
                return MeasureInstant(conn, measurement, server, indexParameters);
            }
        }

        /// <summary>
        /// Runs the measurement's Tag SQL with the optional parameters and returns the first column
        /// of the first row as a string. It returns null for a null connection, for
        /// Azure-incompatible measurements and on any error, which is logged.
        /// </summary>
        public static string MeasureInstant(ServerConnection conn, MonitorMeasurement measurement, MonitorServer server, object param = null)
        {
            if (conn == null)
                return null;
            try
            {

                // On an Azure SQL Database server, measurements flagged as not for Azure are
                // skipped.
                if (server.IsAzureSqlDatabase && measurement.IsNotAzure)
                    return null;

                switch (measurement.ReturnType)
                {
                    case MeasurementReturnType.Integer:
                        // FirstOrDefault on an empty result gives 0 for the numeric types, so a
                        // query that returns no rows shows as "0", not null.
                        var i = conn.Query<int>(measurement.Tag, param)
                            .FirstOrDefault();
                        return i.ToString();

                    case MeasurementReturnType.Big_Integer:
                        var bigInt = conn.Query<long>(measurement.Tag, param)
                            .FirstOrDefault();
                        return bigInt.ToString();

                    case MeasurementReturnType.Tinyint:
                        var tinyInt = conn.Query<byte>(measurement.Tag, param)
                                .FirstOrDefault();
                            return tinyInt.ToString();


                    case MeasurementReturnType.String:
                        var str = conn.Query<string>(measurement.Tag, param)
                            .FirstOrDefault();
                        return str?.ToString();

                    // Datetime_offset values are read as DateTime, and the result is formatted
                    // with the current culture. An empty result gives DateTime.MinValue's text.
                    case MeasurementReturnType.Datetime_offset:
                        var date = conn.Query<DateTime>(measurement.Tag, param)
                            .FirstOrDefault();
                        return date.ToString();

                    // Every other return type is read as a double and formatted with "0.", which
                    // leaves no fractional digits and rounds. For example, 12.6 gives "13".
                    default:
                        var fl =
                            conn.Query<double>(measurement.Tag, param)
                                .FirstOrDefault().ToString("0.");
                        return fl;
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }

        }


        /// <summary>
        /// Lists the server-level permissions that the connecting login holds, as reported by
        /// fn_my_permissions.
        /// </summary>
        public static IEnumerable<string> QueryUserPermissions(MonitorServer server)
        {
            using (var conn = SharedHelpers.GetOpenServerConnection(server))
            {

                return conn.Query<string>("SELECT permission_name FROM fn_my_permissions(NULL, 'SERVER')");
            }
        }

        public static string QueryDatabaseDetails(MonitorServer server, MonitorDatabase database, MonitorMeasurement measurement)
        {
            var tag = measurement.Tag;

            // The Azure check runs before any connection is opened, so skipped measurements cost
            // no round trip.
            if (server.IsAzureSqlDatabase && measurement.IsNotAzure)
                return null;
            using (var conn = SharedHelpers.GetOpenServerConnection(server, refresh: true))
            {
                switch (measurement.ReturnType)
                {
                    case MeasurementReturnType.Integer:
                        var i = conn.Query<int>(tag, new { DatabaseName = database.DatabaseName })
                            .FirstOrDefault();
                        return i.ToString();

                    case MeasurementReturnType.Big_Integer:
                        var bigInt = conn.Query<long>(tag, new { DatabaseName = database.DatabaseName })
                            .FirstOrDefault();
                        return bigInt.ToString();

                    case MeasurementReturnType.String:
                        var str = conn.Query<string>(tag, new { DatabaseName = database.DatabaseName })
                            .FirstOrDefault();
                        return str?.ToString();

                    case MeasurementReturnType.Datetime_offset:
                        var date = conn.Query<DateTime>(tag, new { DatabaseName = database.DatabaseName })
                            .FirstOrDefault();
                        return date.ToString();

                    default:
                        var d = conn.Query<double>(tag, new { DatabaseName = database.DatabaseName })
                            .FirstOrDefault().ToString("0.");
                        return d;
                }
            }
        }

        /// <summary>
        /// Fills five replica detail lists from five cached measurements over one shared
        /// connection. It returns null only when no connection could be opened.
        /// </summary>
        public static AvailabilityReplicaDetails QueryAvailabilityReplicaAllDetails(MonitorServer server)
        {

            var availabilityReplicaDetails = new AvailabilityReplicaDetails();

            using (var conn = SharedHelpers.GetOpenServerConnection(server, refresh: true))
            {

                if (conn == null)
                    return null;
                // Each list is queried separately. One that fails becomes an empty list, and the
                // others still get filled.
                availabilityReplicaDetails.AvailabilityMode =
                    QueryAvailabilityReplicasDetails(conn,
                        MonitorCache.Cache.Measurments.GetById(MeasurementGuid.AvailabilityReplicaAvailabilityMode));
                availabilityReplicaDetails.FailoverMode =
                    QueryAvailabilityReplicasDetails(conn,
                        MonitorCache.Cache.Measurments.GetById(MeasurementGuid.AvailabilityReplicaFailoverMode));
                availabilityReplicaDetails.PrimaryAllowConnections =
                    QueryAvailabilityReplicasDetails(conn,
                        MonitorCache.Cache.Measurments.GetById(MeasurementGuid
                            .AvailabilityReplicaPrimaryRoleAllowConnections));
                availabilityReplicaDetails.SecondaryAllowConnections =
                    QueryAvailabilityReplicasDetails(conn,
                        MonitorCache.Cache.Measurments.GetById(MeasurementGuid
                            .AvailabilityReplicaSecondaryRoleAllowConnections));
                availabilityReplicaDetails.BackupPriority =
                    QueryAvailabilityReplicasDetails(conn,
                        MonitorCache.Cache.Measurments.GetById(MeasurementGuid.AvailabilityReplicaBackupPriority));
            }

            return availabilityReplicaDetails;
        }

        /// <summary>
        /// Runs the measurement's Tag SQL and maps every row. Errors, including a null measurement
        /// from the cache, are logged and give an empty list.
        /// </summary>
        public static IEnumerable<AvailabilityReplicaDetailsData> QueryAvailabilityReplicasDetails(ServerConnection conn, MonitorMeasurement measurement)
        {

            var availabilityReplicas = new List<AvailabilityReplicaDetailsData>();

            try
            {
                var tag = measurement.Tag;
                // ToList forces the rows to be read inside the try, so query errors are caught
                // here, not when the caller enumerates.
                return conn.Query<AvailabilityReplicaDetailsData>(tag).ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }

            return availabilityReplicas;
        }

        /// <summary>
        /// Works the same way as the replica variant, filling five availability database time and
        /// reason lists over one connection.
        /// </summary>
        public static AvailabilityDatabaseDetails QueryAvailabilityDatabaseAllDetails(MonitorServer server)
        {

            var availabilityDatabase = new AvailabilityDatabaseDetails();

            using (var conn = SharedHelpers.GetOpenServerConnection(server, refresh: true))

            {
                if (conn == null)
                    return null;
                availabilityDatabase.SuspendedReason =
                    QueryAvailabilityDatabasesDetails(conn,
                        MonitorCache.Cache.Measurments.GetById(MeasurementGuid.AvailabilityDatabaseSuspendedReason));
                availabilityDatabase.LastSent =
                    QueryAvailabilityDatabasesDetails(conn,
                        MonitorCache.Cache.Measurments.GetById(MeasurementGuid.AvailabilityDatabaseLastSentTime));
                availabilityDatabase.LastReceived =
                    QueryAvailabilityDatabasesDetails(conn,
                        MonitorCache.Cache.Measurments.GetById(MeasurementGuid.AvailabilityDatabaseLastReceivedTime));
                availabilityDatabase.LastHardened =
                    QueryAvailabilityDatabasesDetails(conn,
                        MonitorCache.Cache.Measurments.GetById(MeasurementGuid.AvailabilityDatabaseLastHardenedTime));
                availabilityDatabase.LastRedone =
                    QueryAvailabilityDatabasesDetails(conn,
                        MonitorCache.Cache.Measurments.GetById(MeasurementGuid.AvailabilityDatabaseLastRedoneTime));
            }

            return availabilityDatabase;

        }

        public static IEnumerable<AvailabilityDatabaseDetailsData> QueryAvailabilityDatabasesDetails(ServerConnection conn,
            MonitorMeasurement measurement)
        {

            var availabilityDatabases = new List<AvailabilityDatabaseDetailsData>();

            try
            {
                var tag = measurement.Tag;

                return conn.Query<AvailabilityDatabaseDetailsData>(tag).ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }

            return availabilityDatabases;
        }

        /// <summary>
        /// Lists the server's databases except model. Synchronized is 1 when the tested
        /// sys.databases column is not null.
        /// </summary>
        public static IEnumerable<MonitorDatabase> QuerySystemDatabases(ServerConnection conn, string version)
        {
            // version must parse as an integer, or Convert throws. Below 11, source_database_id is
            // tested. From 11 up, group_database_id is tested.
            if (Convert.ToInt32(version) < 11)
            {
                return conn.Query<MonitorDatabase>(@"SELECT [name] AS DatabaseName, [database_id] AS DatabaseId, [state] AS State, 
								(CASE WHEN [source_database_id] IS NOT NULL THEN 1 ELSE 0 END) AS Synchronized 
								FROM sys.databases WHERE [name] NOT IN ('model')");
            }
            else
            {
                return conn.Query<MonitorDatabase>(@"SELECT [name] AS DatabaseName, [database_id] AS DatabaseId, [state] AS State, 
								(CASE WHEN [group_database_id] IS NOT NULL THEN 1 ELSE 0 END) AS Synchronized 
								FROM sys.databases WHERE [name] NOT IN ('model')");
            }
        }
    }
}
