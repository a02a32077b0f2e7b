/*
 * Reads measured monitoring values and their date bounds from the SelsaRen monitor database
 * through Dapper, and each method opens its own connection via SharedHelpers and disposes it
 * before returning. The main chart query returns raw rows for a date filter or, for plain charts,
 * has SQL Server group rows into time buckets so that a range yields roughly 120 points.
 * QueryMultipleMeasuredValuesByFilter runs that query once per source/measurement config and
 * concatenates the results. The other methods read wait-stat and failover-availability series
 * through database functions, or find the newest value and the first and last timestamps by
 * checking both the live table and its archive.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitoring.Dapper;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SelsaRen.Monitor.Crd.Api
{
    public static partial class MonitorDataManager
    {
        /// <summary>
        /// Picks one of three result shapes: edge-padded rows for alert charts of status metrics,
        /// unbucketed rows ordered by time, or rows averaged (summed for deadlocks) into buckets
        /// sized from the length of the filter range.
        /// </summary>
        public static IEnumerable<MonitorMeasuredValue> QueryMeasuredValuesByFilter(
            Guid sourceId, Guid measurementId, DateFilter filter, bool isAlertChart = false)
        {
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                // This is a nullable TimeSpan, null when a filter date is null; a null interval
                // sends the call to the unbucketed query below.
                var dateInterval = filter.EndDate - filter.StartDate;
                // The window is widened by 2 days before StartDate and 1 day after EndDate. From
                // it the query keeps the last reading at or before StartDate, every reading
                // strictly inside the range, and the first reading at or after EndDate, so the
                // chart has a value at both edges. A reading outside the widened window is not
                // picked up as an edge.
                if (isAlertChart && MeasurementGuid.StatusMetrics.Contains(measurementId))
                {
                    return connection.Query<MonitorMeasuredValue>(
                        @"WITH allMV AS
                          (
                              SELECT [Id], [SourceId], [MeasurementId], [WaitTypeId], [Value], [MeasuredAt] 
                              FROM [SelsaRen].[fnMeasuredValues](DATEADD(DAY, -2, @StartDate), DATEADD(DAY,  1, @EndDate), @SourceId, @MeasurementId)
                          )
                          SELECT leftMV.*
                          FROM (SELECT TOP 1 * FROM allMV WHERE [MeasuredAt] <= @StartDate ORDER BY [MeasuredAt] DESC) AS leftMV
                          UNION ALL
                          SELECT midMV.*
                          FROM (SELECT * FROM allMV WHERE [MeasuredAt] > @StartDate and [MeasuredAt] < @EndDate) AS midMV
                          UNION ALL
                          SELECT rightMV.*
                          FROM (SELECT TOP 1 * FROM allMV WHERE [MeasuredAt] >= @EndDate ORDER BY [MeasuredAt]) AS rightMV",
                        new { SourceId = sourceId, MeasurementId = measurementId, filter.StartDate, filter.EndDate });
                }

                // Any alert chart, status metric, SQL wait-stats series or index metric skips
                // bucketing and gets its raw rows.
                var arrowIsPresent =
                    isAlertChart || MeasurementGuid.StatusMetrics.Contains(measurementId) ||
                    measurementId == MeasurementGuid.SqlWaitStats || MeasurementGuid.IndexMetrics.Contains(measurementId);

                if (arrowIsPresent || dateInterval == null)
                {
                    return connection.Query<MonitorMeasuredValue>(
                        @"SELECT * FROM [SelsaRen].[fnMeasuredValues](@StartDate, @EndDate, @SourceId, @MeasurementId) ORDER BY [MeasuredAt]",
                        new { SourceId = sourceId, MeasurementId = measurementId, filter.StartDate, filter.EndDate });
                }

                //120 is the number of data points we want to show
                //here we calculate how many minutes are in between of two dates  
                var minutesInterval = 1;

                // A negative interval (EndDate before StartDate) also satisfies this test.
                if (dateInterval.Value < TimeSpan.FromHours(1))
                {
                    // Only the Minutes component is used. For example, 30 minutes gives 30, and an
                    // interval under one minute gives 1.
                    minutesInterval = dateInterval.Value.Minutes == 0 ? 1 : dateInterval.Value.Minutes;
                }
                else if (dateInterval.Value >= TimeSpan.FromHours(1) && dateInterval.Value < TimeSpan.FromDays(1)) //on every hour
                {
                    // Only whole hours count and the leftover minutes are dropped. For example, 5
                    // h 40 min gives 5 * 60 = 300.
                    minutesInterval = (dateInterval.Value.Hours == 0 ? 1 : dateInterval.Value.Hours) * 60;
                }
                else if (dateInterval.Value >= TimeSpan.FromDays(1)) //on every day
                {
                    // Only whole days count. For example, 7 days 12 h gives 7 * 1440 = 10080.
                    minutesInterval = (dateInterval.Value.Days == 0 ? 1 : dateInterval.Value.Days) * 24 * 60;
                }


                // This is the bucket width in minutes for about 120 points. For example, 300 / 120
                // = 2.5 and 30 / 120 = 0.25.
                var minutesBetweenRecordsOnFrontEnd = minutesInterval / 120.0;

                // If this is hit, the result is the same unbucketed query as the fallback above.
                if (dateInterval == null || minutesBetweenRecordsOnFrontEnd == 0)
                {
                    return connection.Query<MonitorMeasuredValue>(
                        @"SELECT * FROM [SelsaRen].[fnMeasuredValues](@StartDate, @EndDate, @SourceId, @MeasurementId) ORDER BY [MeasuredAt]",
                        new { SourceId = sourceId, MeasurementId = measurementId, filter.StartDate, filter.EndDate });
                }

                if (minutesBetweenRecordsOnFrontEnd < 1)
                {
                    // For widths under one minute, buckets are measured in seconds. For example,
                    // 0.25 * 60 = 15 seconds.
                    var secondsInterval =
                        (int)Math.Round(minutesBetweenRecordsOnFrontEnd * 60, MidpointRounding.AwayFromZero);

                    // Each row is placed in a bucket by taking whole seconds since a 1990-01-01
                    // anchor at the SQL server's current time-zone offset and dividing by
                    // SecondsInterval with integer division. Rows in the same bucket are averaged,
                    // and the bucket start is turned back into a timestamp. With 15 s buckets,
                    // rows 7 s and 14 s after a bucket boundary share one point. The mapped
                    // results carry only Value, MeasuredAt, SourceId and MeasurementId, so Id and
                    // WaitTypeId keep their defaults.
                    return connection.Query(
                        @"SELECT  AVG(Value) as AvgValue,
                               (DATEADD(SECOND, (DATEDIFF(SECOND, TODATETIMEOFFSET('1990-1-1', DATEPART(TZ,SYSDATETIMEOFFSET())), MeasuredAt) / @SecondsInterval )*@SecondsInterval, TODATETIMEOFFSET('1990-1-1', DATEPART(TZ,SYSDATETIMEOFFSET()))))  as NewMeasuredAt 
                               FROM SelsaRen.fnMeasuredValues(@StartDate, @EndDate, @SourceId, @MeasurementId)
                               GROUP BY DATEDIFF(SECOND, TODATETIMEOFFSET('1990-1-1', DATEPART(tz,SYSDATETIMEOFFSET())), MeasuredAt) / @SecondsInterval 
                               ORDER BY NewMeasuredAt ASC",
                        new
                        {
                            SourceId = sourceId,
                            MeasurementId = measurementId,
                            filter.StartDate,
                            filter.EndDate,
                            SecondsInterval = secondsInterval
                        })
                        .Select(
                            r => new MonitorMeasuredValue()
                            {
                                Value = (double?)r.AvgValue,
                                MeasuredAt = r.NewMeasuredAt,
                                SourceId = sourceId,
                                MeasurementId = measurementId
                            });
                }

                if (minutesBetweenRecordsOnFrontEnd >= 1)
                {
                    // Deadlock counts in a bucket are added together and every other measurement
                    // is averaged. Only one of these two fixed words is put into the SQL text.
                    var avgSumMethod = measurementId == MeasurementGuid.DeadlockStats ? "SUM" : "AVG";
                    // The width is rounded to whole minutes with midpoints going up. For example,
                    // 2.5 becomes 3, and 7 days gives 10080 / 120 = 84 minutes.
                    var minutesIntervalRounded = (int)Math.Round(minutesBetweenRecordsOnFrontEnd, MidpointRounding.AwayFromZero);

                    // Bucketing works as in the seconds branch, but in whole minutes since the
                    // same anchor.
                    return connection.Query(
                        "SELECT " + avgSumMethod + @"(Value) as AvgValue,
                               (DATEADD(MINUTE, (DATEDIFF(MINUTE, TODATETIMEOFFSET('1990-1-1', DATEPART(TZ,SYSDATETIMEOFFSET())), MeasuredAt) / @MinuteInterval )*@MinuteInterval, TODATETIMEOFFSET('1990-1-1', DATEPART(TZ,SYSDATETIMEOFFSET()))))  as NewMeasuredAt 
                               FROM SelsaRen.fnMeasuredValues(@StartDate, @EndDate, @SourceId, @MeasurementId)
                               GROUP BY DATEDIFF(MINUTE, TODATETIMEOFFSET('1990-1-1', DATEPART(tz,SYSDATETIMEOFFSET())), MeasuredAt) / @MinuteInterval 
                               ORDER BY NewMeasuredAt ASC",
                        new
                        {
                            SourceId = sourceId,
                            MeasurementId = measurementId,
                            filter.StartDate,
                            filter.EndDate,
                            MinuteInterval = minutesIntervalRounded
                        })
                        .Select(
                            r => new MonitorMeasuredValue()
                            {
                                Value = r.AvgValue,
                                MeasuredAt = r.NewMeasuredAt,
                                SourceId = sourceId,
                                MeasurementId = measurementId
                            });
                }
            }

            // This is reached only when neither width comparison above holds.
            return null;
        } 

        /// <summary>
        /// Reads the cumulative wait-stats series from a database function, with the sample
        /// interval worked out in SQL from the two filter dates.
        /// </summary>
        public static IEnumerable<MonitorMeasuredValue> QueryWaitStatsMeasuredValuesByFilter(Guid sourceId, List<Guid> waitTypeIds, DateFilter filter)
        {
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
              
                // If waitTypeIds is null, every wait type is returned and no filter is added.
                // Otherwise Dapper expands the list into the IN clause.
                return connection.Query<MonitorMeasuredValue>(
                    @"SELECT * FROM [SelsaRen].[fnGetWaitstatsCumulative] ( @SourceId, @StartDate, @EndDate , SelsaRen.fnCalculateInterval(@StartDate,@EndDate) )
                        " + (waitTypeIds == null ? "" : "WHERE [WaitTypeId] IN @WaitTypeIds") + @"
                        ORDER BY MeasuredAt",
                    new { SourceId = sourceId, MeasurementId = MeasurementGuid.SqlWaitStats, WaitTypeIds = waitTypeIds, filter.StartDate, filter.EndDate});
            }
        }

        /// <summary>
        /// Passes the caller's interval straight to the failover availability function and returns
        /// its rows unchanged.
        /// </summary>
        public static IEnumerable<MonitorMeasuredValue> QuerySystemAvailabilityMeasuredValuesForFailover(Guid sourceId,
            DateFilter filter, int interval)
        {
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                return connection.Query<MonitorMeasuredValue>(
                    @"SELECT * FROM [SelsaRen].[fnGetSystemAvailabilityForFailoverServer] (@SourceId, @StartDate, @EndDate, @Interval)",
                    new { SourceId = sourceId, filter.StartDate, filter.EndDate, Interval = interval });
            }
        }

        /// <summary>
        /// Runs the single-series query once for each config, in order, and joins the rows into one
        /// list. Each run opens its own connection.
        /// </summary>
        public static IEnumerable<MonitorMeasuredValue> QueryMultipleMeasuredValuesByFilter(
            IEnumerable<MonitorMeasurementConfig> mmc, DateFilter filter, bool isAlertChart = false)
        {
            var values = new List<MonitorMeasuredValue>();

            // A null or empty config sequence is logged as fatal and returns an empty list, not
            // null.
            if (mmc.IsNullOrEmpty())
            {
                Logger.Fatal("No config present value getting data.");

                return values;
            }

            foreach (var client in mmc)
            {
                // Null entries are logged and skipped, so the other configs are still queried.
                if (client == null)
                {
                    Logger.Error($"This config is null");

                    continue;
                }

                values.AddRange(QueryMeasuredValuesByFilter(
                    client.SourceId, client.MeasurementId, filter, isAlertChart));
            }

            return values;
        }

        /// <summary>
        /// Returns the most recent reading for one source and measurement, checking both the live
        /// and the archive table.
        /// </summary>
        public static MonitorMeasuredValue QueryLastMeasuredValueForMeasurement(Guid sourceId, Guid measurementId)
        {
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    // The live row is shaped to match the archive row by position: its value is
                    // cast to text as [Values] with a single period '0'. The split function turns
                    // each row into value/period pairs, and each pair is timestamped at MeasuredAt
                    // plus Period seconds. Sorting by the row's own MeasuredAt first means a live
                    // row at 10:05 beats an archive row at 10:00, even if one of the archive's
                    // offsets reaches later.
                    return connection
                        .Query<MonitorMeasuredValue>(
                            @"WITH mv AS
                          (
                              SELECT * FROM (SELECT TOP 1 [Id], [SourceId], [MeasurementId], [WaitTypeId], CAST([Value] AS nvarchar(MAX)) AS [Values], [MeasuredAt], '0' AS [Periods]
                              FROM [SelsaRen].[MonitorMeasuredValues] WITH (NOLOCK) 
                              WHERE [SourceId] = @SourceId AND [MeasurementId] = @MeasurementId ORDER BY [MeasuredAt] DESC) a
                              UNION ALL
                              SELECT * FROM (SELECT TOP 1 * FROM [SelsaRen].[MonitorMeasuredValuesArchive] WITH (NOLOCK)
                              WHERE [SourceId] = @SourceId AND [MeasurementId] = @MeasurementId ORDER BY [MeasuredAt] DESC) b
                          )
                          SELECT TOP 1 mv.[Id], 
                                       mv.[SourceId],
                                       mv.[MeasurementId],
                                       mv.[WaitTypeId],
                                       allMV.[Value],
                                       DATEADD(SECOND, allMV.[Period], [MeasuredAt]) AS [MeasuredAt]
                          FROM mv
                          CROSS APPLY (SELECT [Value], [Period] FROM [SelsaRen].[fnSplitValuesPeriods](mv.[Values], mv.[Periods])) AS allMV
                          ORDER BY mv.[MeasuredAt] DESC, DATEADD(SECOND, allMV.[Period], [MeasuredAt]) DESC",
                            new { SourceId = sourceId, MeasurementId = measurementId })
                        .FirstOrDefault();
                }
                catch (Exception ex)
                {
                    // Query errors are logged and give null. A failure while opening the
                    // connection happens outside this try and reaches the caller.
                    Logger.Exception(ex);

                    return null;
                }
            }
        }
        /// <summary>
        /// Returns the earliest MeasuredAt in the query-waits table for the server, or
        /// default(DateTimeOffset) when it has no rows.
        /// </summary>
        public static DateTimeOffset QueryFirstMeasuredQueryDateForServer(Guid serverId)
        {
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                return connection
                    .Query<DateTimeOffset>(
                        @"SELECT TOP 1 MeasuredAt FROM SelsaRen.MonitorQueryWaits WITH (NOLOCK) WHERE SourceId=@SourceId ORDER BY MeasuredAt ASC",
                        new { SourceId = serverId }).FirstOrDefault();
            }

        }

        /// <summary>
        /// Makes two round trips on one connection. Each trip takes the earliest (or latest) row
        /// from the live and archive tables separately and keeps the more extreme one. A side with
        /// no rows gives default(DateTimeOffset).
        /// </summary>
        public static Tuple<DateTimeOffset, DateTimeOffset> QueryFirstAndLastMeasuredDateForServer(Guid serverId)
        {
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                var firstMeasuredDate = connection
                    .Query<DateTimeOffset>(
                        @"WITH mv AS
                      (
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValues] WITH (NOLOCK) 
                          WHERE [SourceId] = @SourceId ORDER BY [MeasuredAt]) a
                          UNION ALL
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValuesArchive] WITH (NOLOCK) 
                          WHERE [SourceId] = @SourceId ORDER BY [MeasuredAt]) b
                      )
                      SELECT TOP 1 [MeasuredAt] FROM mv ORDER BY [MeasuredAt]",
                        new { SourceId = serverId }).FirstOrDefault();

                var lastMeasuredDate = connection
                    .Query<DateTimeOffset>(
                        @"WITH mv AS
                      (
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValues] WITH (NOLOCK)
                          WHERE [SourceId] = @SourceId ORDER BY [MeasuredAt] DESC) a
                          UNION ALL
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValuesArchive] WITH (NOLOCK)
                          WHERE [SourceId] = @SourceId ORDER BY [MeasuredAt] DESC) b
                      )
                      SELECT TOP 1 [MeasuredAt] FROM mv ORDER BY [MeasuredAt] DESC",
                        new { SourceId = serverId }).FirstOrDefault();

                return new Tuple<DateTimeOffset, DateTimeOffset>(firstMeasuredDate, lastMeasuredDate);
            }
        }

        /// <summary>
        /// Works like the method above but only looks at the SQL wait-stats measurement. The first
        /// query's SELECT * still returns only the single MeasuredAt column of mv.
        /// </summary>
        public static Tuple<DateTimeOffset, DateTimeOffset> QueryFirstAndLastMeasuredDateForServerWaitStats(Guid serverId)
        {
            using (SqlConnection connection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
            {
                var firstMeasuredDate = connection
                    .Query<DateTimeOffset>(
                        @"WITH mv AS
                      (
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValues] WITH (NOLOCK)
                          WHERE [SourceId] = @SourceId AND [MeasurementId] = @MeasurementId ORDER BY [MeasuredAt]) a
                          UNION ALL
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValuesArchive] WITH (NOLOCK)
                          WHERE [SourceId] = @SourceId AND [MeasurementId] = @MeasurementId ORDER BY [MeasuredAt]) b
                      )
                      SELECT TOP 1 * FROM mv ORDER BY [MeasuredAt]",
                        new { SourceId = serverId, MeasurementId = MeasurementGuid.SqlWaitStats}).FirstOrDefault();

                var lastMeasuredDate = connection
                    .Query<DateTimeOffset>(
                        @"WITH mv AS
                      (
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValues] WITH (NOLOCK)
                          WHERE [SourceId] = @SourceId AND [MeasurementId] = @MeasurementId ORDER BY [MeasuredAt] DESC) a
                          UNION ALL
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValuesArchive] WITH (NOLOCK)
                          WHERE [SourceId] = @SourceId AND [MeasurementId] = @MeasurementId ORDER BY [MeasuredAt] DESC) b
                      )
                      SELECT TOP 1 [MeasuredAt] FROM mv ORDER BY [MeasuredAt] DESC",
                        new { SourceId = serverId, MeasurementId = MeasurementGuid.SqlWaitStats }).FirstOrDefault();

                return new Tuple<DateTimeOffset, DateTimeOffset>(firstMeasuredDate, lastMeasuredDate);
            }
        }
    }
}
