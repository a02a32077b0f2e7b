using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using SelsaRen.Monitoring.Dapper;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Crd.Api
{
	/// <summary>
	/// Responsible for querying monitored data
	/// </summary>
	public static partial class MonitorDataManager
	{
		/// <summary>
		/// Querying the first date value recorded in Measured values for servers in server group
		/// </summary>
		/// <param name="serverIds">Ids of servers for which the first measured value will be queried</param>		
		public static Tuple<DateTimeOffset, DateTimeOffset> QueryFirstAndLastMeasuredDateForGroup(IEnumerable<Guid> serverIds)
		{
			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				// Each table gives its earliest row and the outer query picks the earlier of the
				// two, so the date is found across both live and archived values. NOLOCK reads may
				// see uncommitted rows.
				var firstDate = conn.Query<DateTimeOffset>(@"WITH mv AS
                      (
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValues] WITH (NOLOCK) 
                          WHERE [SourceId] IN @SourceId ORDER BY [MeasuredAt]) a
                          UNION ALL
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValuesArchive] WITH (NOLOCK) 
                          WHERE [SourceId] IN @SourceId ORDER BY [MeasuredAt]) b
                      )
                      SELECT TOP 1 * FROM mv ORDER BY [MeasuredAt]", new {SourceId = serverIds}).FirstOrDefault();

				// Same pattern as above in descending order, giving the latest date across both
				// tables.
				var lastDate = conn.Query<DateTimeOffset>(@"WITH mv AS
                      (
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValues] WITH (NOLOCK) 
                          WHERE [SourceId] IN @SourceId ORDER BY [MeasuredAt] DESC) a
                          UNION ALL
                          SELECT * FROM (SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValuesArchive] WITH (NOLOCK) 
                          WHERE [SourceId] IN @SourceId ORDER BY [MeasuredAt] DESC) b
                      )
                      SELECT TOP 1 [MeasuredAt] FROM mv ORDER BY [MeasuredAt] DESC", new {SourceId = serverIds}).FirstOrDefault();
				
				// If no rows match, FirstOrDefault leaves default(DateTimeOffset) for that date.
				return new Tuple<DateTimeOffset, DateTimeOffset>(firstDate, lastDate);
			}
		}

		/// <summary>
		/// Used for query time in minutes of monitoring data collection on monitored server. Active/Inactive time is included as well
		/// </summary>
		/// <param name="serverId">Monitored server that data is gathered for</param>
		/// <param name="filter">Date filter optional. If null, all measured values are taken into calculation</param>
		public static int QueryMonitoredNumberOfMinutesDuringPeriodForServer(Guid serverId, DateFilter filter)
		{
			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				try
				{
					return conn.Query<int>(
							 @"SELECT DATEDIFF(MINUTE, DATEADD(HOUR, -1, MIN([MeasuredAt])), DATEADD(HOUR, 1, MAX([MeasuredAt])))
						  FROM [SelsaRen].[fnMeasuredValues](@StartDate, @EndDate, @SourceId, 'A5BFFAAE-CC3E-48C4-9EEC-80CB8F2354B6')",
								new { StartDate = filter?.StartDate, EndDate = filter?.EndDate, SourceId = serverId }).FirstOrDefault();
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					return 0;
				}
			}
		}

		/// <summary>
		/// Calculates min, max, avg baselines for measured values based upon date filter value
		/// </summary>
		/// <param name="server">Server for which the baselines will be calculated</param>
		/// <param name="metrics">Metrics to be taken into consideration for the baseline calculation</param>
		/// <param name="filter">Date filter</param>
		/// <param name="baselineCalculationType">Baseline calculation type</param>
		/// <returns>Baseline values</returns>
		public static List<MonitorBaselineValue> CalculateBaselineValuesForConfigsByFilter(MonitorServer server, IEnumerable<Guid> metrics, DateFilter filter, BaselineCalculationType baselineCalculationType)
		{
			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				try
				{
					var functionName = "fnCalculateBaselinesForLessThan1DayRange";

					// The calculation type only picks which table-valued function runs; anything
					// other than the two listed types falls back to the function for ranges under
					// one day.
					if(baselineCalculationType == BaselineCalculationType.MoreThanSevenDays)
						functionName = "fnCalculateBaselinesForMoreThan7DaysRange";
					else if(baselineCalculationType == BaselineCalculationType.OneToSevenDays)
						functionName = "fnCalculateBaselinesForMoreThan1DayRange";

					// Metric ids are passed as one space-separated string, e.g. two Guids become
					// "guid1 guid2". The function name comes only from the three fixed names
					// above.
					return conn.Query<MonitorBaselineValue>(
							"SELECT * FROM [SelsaRen].[" + functionName + "](@StartDate, @EndDate, @ServerId, @Measurements)",
							new { StartDate = filter.StartDate, EndDate = filter.EndDate, ServerId = server.Id, Measurements = string.Join(" ", metrics) }, commandTimeout: 120).ToList();
				}
				catch (Exception ex)
				{

					Logger.Exception(ex);

					// Callers get null, not an empty list, when the calculation fails.
					return null;
				}
			}
		}

		/// <summary>
		/// Determines whether MeasuredValues index fragmentation is bigger than 80%
		/// </summary>
		/// <returns>Should rebuild indexes based upon fragmentationLevel</returns>
		public static bool ShouldRebuildIndexes()
		{
			try
			{
				using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
				{
					// The fragmentation query's result is read as a percentage; an empty result
					// gives 0.0, which never passes the 80 threshold.
					var fragmentationLevel = conn.Query<double>(QUERY_MEASURED_VALS_INDEX_FRAGMENT).FirstOrDefault();

					return fragmentationLevel > 80;
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return false;
			}
		}

		/// <summary>
		/// Executes batched query repeatedly until no more rows are affected
		/// </summary>
		/// <param name="conn">SQL connection</param>
		/// <param name="query">SQL query</param>
		/// <param name="purgeStartDate">nullable, used only for purging</param>
		private static bool ExecutePurgeLoop(SqlConnection conn, string query, DateTimeOffset? purgeStartDate = null)
		{
			// At most 50 batches run per call, so a table with more rows than that many batches
			// can hold is left only partly purged until the next run.
			for (var i = 0; i < 50; i++)
			{
				try
				{
					var vals = (purgeStartDate == null)
					? conn.Query<int>(query, commandTimeout: 900).FirstOrDefault()
					: conn.Query<int>(query, new
					{
						PurgeStartDate = purgeStartDate,
					}, commandTimeout: 900).FirstOrDefault();

					// The batch query returns 0 once its DELETE touched no rows, which ends the
					// loop early.
					if (vals == 0) break;
				}
				catch (Exception)
				{
					// Rethrowing sends the failure to the caller's catch, so a failing batch stops
					// every later purge step in that caller.
					throw;
				}

				// The short pause between batches gives other sessions a chance to use the tables
				// between deletes.
				Thread.Sleep(15);
			}

			return true;
		}

		/// <summary>
		/// Purges data for monitored server and its children
		/// </summary>
		/// <param name="sources">Measured values source ids that need to be purged</param>
		public static void DeleteMeasuredValuesBySource(List<Guid> sources)
		{
			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				try
				{
					var databaseName = ExternalInfo.Instance.MonitorDatabaseName;

					foreach (var id in sources)
					{
						// Each batch removes at most 50000 rows, keeping each DELETE short instead
						// of deleting all rows for a source at once.
						var queryMeasuredData =
							string.Format(
								"DELETE TOP(50000) FROM [SelsaRen].[MonitorMeasuredValues] WHERE SourceId='{0}'; " +
								"SELECT CASE WHEN @@ROWCOUNT = 0 THEN 0 ELSE 1 END", id);

						var queryMeasuredArchive =
							string.Format(
								"DELETE TOP(50000) FROM [SelsaRen].[MonitorMeasuredValuesArchive] WHERE SourceId='{0}'; " +
								"SELECT CASE WHEN @@ROWCOUNT = 0 THEN 0 ELSE 1 END", id);


						// Live values are purged before the archive for each source; a failure
						// stops the loop over the remaining sources, and it is only logged.
						ExecutePurgeLoop(conn, queryMeasuredData);
						ExecutePurgeLoop(conn, queryMeasuredArchive);
					}

					
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}
		}

		/// <summary>
		/// Data purging for alerts, measured values, query waits and deadlocks tables in SelsaRen.Monitor database
		/// </summary>
		/// <param name="days">Data older than input days value will be purged</param>
		public static bool QueryPurgeDataFromDatabase(int days)
		{
			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				try
				{
					// One timestamp is shared by all five purges so they use the same cutoff.
					var currentDateTime = DateTimeOffset.Now;

					// The DELETE_BATCH template gets the table, its date column and the number of
					// days; alerts and deadlocks use TimeRaised, the other tables MeasuredAt.
					var queryAlerts = string.Format(DELETE_BATCH, "MonitorAlerts", "TimeRaised", days);
					var queryMeasuredData = string.Format(DELETE_BATCH, "MonitorMeasuredValues", "MeasuredAt", days);
					var queryMeasuredArchive = string.Format(DELETE_BATCH, "MonitorMeasuredValuesArchive", "MeasuredAt", days);
					var queryQueryMons = string.Format(DELETE_BATCH, "MonitorQueryWaits", "MeasuredAt", days);
					var queryDeadlocks = string.Format(DELETE_BATCH, "MonitorDeadlocks", "TimeRaised", days);

					// Zero days means everything is removed, so the tables are truncated instead
					// of being deleted in batches; commandTimeout 0 sets no time limit.
					if (days == 0)
					{
						try
						{
							conn.Execute(@"TRUNCATE TABLE [SelsaRen].[MonitorAlerts]; 
                                           TRUNCATE TABLE [SelsaRen].[MonitorMeasuredValues];
                                           TRUNCATE TABLE [SelsaRen].[MonitorMeasuredValuesArchive];
                                           TRUNCATE TABLE [SelsaRen].[MonitorQueryWaits];
                                           TRUNCATE TABLE [SelsaRen].[MonitorDeadlocks]", 
											   commandTimeout: 0);

							return true;
						}
						catch (Exception ex)
						{
							Logger.Exception(ex);
							return false;
						}
					}

					ExecutePurgeLoop(conn, queryAlerts, currentDateTime);
					ExecutePurgeLoop(conn, queryMeasuredData, currentDateTime);
					ExecutePurgeLoop(conn, queryMeasuredArchive, currentDateTime);
					ExecutePurgeLoop(conn, queryQueryMons, currentDateTime);
					ExecutePurgeLoop(conn, queryDeadlocks, currentDateTime);

					return true;
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					return false;
				}
			}
		}

		/// <summary>
		/// Get Table record size in kilobytes
		/// </summary>
		/// <param name="tableName">Table</param>
		/// <returns>Table size in kilobytes</returns>
		public static string QueryGetRepositorySize(string tableName)
		{
			try
			{
				var sizeCmd = "exec sp_spaceused @objname";

				using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
				{
					var size = string.Empty;
					using (var sqlCommand = new SqlCommand(sizeCmd, conn))
					{
						sqlCommand.Parameters.AddWithValue("@objname", string.Format("[SelsaRen].[{0}]", tableName));
						var reader = sqlCommand.ExecuteReader();

						while (reader.Read())
						{
							// Column 3 of sp_spaceused's result is the reserved size text, e.g.
							// "1234 KB". The last row read wins.
							size = (string)reader[3];
						}
					}

					return size;
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return string.Empty;
			}
		}

		/// <summary>
		/// Query for purging data from database. Used by monitored server.
		/// </summary>
		/// <returns>Result message, success true, failure false</returns>
		public static bool QueryPurgeDataForAllDatabases()
		{
			try
			{
				// Only databases with automated purging switched on are purged; an exception from
				// one stops the rest and returns false.
				MonitorCache.Cache.PurgingTime.Where(i => i.Value.AutomatedPurgingOn).Foreach(
					p =>
					{
						QueryPurgeDataForDatabase(p.Value);
					});

				return true;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return false;
			}
		}

		/// <summary>
		/// Get count data for specific table, server group and days to be deleted.
		/// Used for calculating the size of measured values table/data per server and estimating the averave record size
		/// </summary>
		/// <param name="tableName">Db table name.</param>
		/// <param name="id">Server id.</param>
		/// <param name="connection">Open connection to the monitor db.</param>
		/// <returns>Count of table data</returns>
		private static int CountRows(string tableName, Guid id, SqlConnection connection)
		{
			try
			{
				using (var sqlCommand = new SqlCommand(string.Format(SELECT_BATCH, tableName, id), connection))
				{
					// The count is cast to int, so the count query must return an int scalar; on
					// failure 0 is added to the total.
					return (int)sqlCommand.ExecuteScalar();
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return 0;
			}
		}

		/// <summary>
		/// Calculates average record size for monitor table.
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		private static int GetAverageRecordSize(string tableName)
		{
			try
			{
				using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
				{
					using (var sqlCommand = new SqlCommand(string.Format(AVGSIZE_BATCH, tableName), conn))
					{
						var reader = sqlCommand.ExecuteReader(CommandBehavior.SingleRow);

						// Column 9 of the size query is read as a double and truncated to int; -1
						// means no row or an error.
						return reader.Read() ? (int)reader.GetDouble(9) : -1;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return -1;
			}
		}

		/// <summary>
		/// Enables automated retention management estimate per server and days, so it can be added to alerts count before purging data.
		/// </summary>
		/// <returns>List of data purged per tables. 
		/// [MonitorAlerts, MonitorMeasuredValuesArchive, MonitorDeadlocks, MonitorQueryWaits]</returns>
		public static List<int> CalculateDataUsageForPurging(Guid idServer)
		{
			try
			{
				using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
				{
					var calc = new List<int>();
					var rowCounter = 0;

					// This throws when idServer is not in the cache; the catch below then returns
					// an empty list instead of four values.
					var parentMachine = MonitorCache.Cache.Servers.Values.Where(s => s.Id == idServer).FirstOrDefault().ParentId;
					var dbs = MonitorCache.Cache.Databases.Where(d => d.Value.ParentId == idServer);
					var devices = MonitorCache.Cache.Devices.Where(d => d.Value.ParentId == parentMachine);

					// Get the number of records for each table and the selected server and its devices and databases 
					// Table Alerts
					rowCounter += CountRows(MonitorAlert.TABLE_NAME, idServer, conn);
					// Rows for the parent machine, the server's databases and the devices of the
					// same parent are counted too, because purging covers the server's children.
					rowCounter += CountRows(MonitorAlert.TABLE_NAME, parentMachine, conn);
					dbs.Foreach(d => { rowCounter += CountRows(MonitorAlert.TABLE_NAME, d.Value.Id, conn); });
					devices.Foreach(d => { rowCounter += CountRows(MonitorAlert.TABLE_NAME, d.Value.Id, conn); });

					// Get the record size and calculate the data size for alerts table 
					calc.Add((int)(((long)GetAverageRecordSize(MonitorAlert.TABLE_NAME) * rowCounter) / 1024));

					// Archived Measured values table
					var archivedTableName = "[SelsaRen].[MonitorMeasuredValuesArchive]";
					// The counter is reset here, not added to, so each table gets its own total.
					rowCounter = CountRows(archivedTableName, idServer, conn);
					rowCounter += CountRows(archivedTableName, parentMachine, conn);
					dbs.Foreach(d => { rowCounter += CountRows(archivedTableName, d.Value.Id, conn); });
					devices.Foreach(d => { rowCounter += CountRows(archivedTableName, d.Value.Id, conn); });
					calc.Add((int)(((long)GetAverageRecordSize(archivedTableName) * rowCounter) / 1024));

					// Deadlocks table
					rowCounter = CountRows(MonitorDeadlock.TABLE_NAME, idServer, conn);
					rowCounter += CountRows(MonitorDeadlock.TABLE_NAME, parentMachine, conn);
					dbs.Foreach(d => { rowCounter += CountRows(MonitorDeadlock.TABLE_NAME, d.Value.Id, conn); });
					devices.Foreach(d => { rowCounter += CountRows(MonitorDeadlock.TABLE_NAME, d.Value.Id, conn); });
					calc.Add((int)(((long)GetAverageRecordSize(MonitorDeadlock.TABLE_NAME) * rowCounter) / 1024));

					// Query waits table
					rowCounter = CountRows(MonitorQueryWaits.TABLE_NAME, idServer, conn);
					rowCounter += CountRows(MonitorQueryWaits.TABLE_NAME, parentMachine, conn);
					dbs.Foreach(d => { rowCounter += CountRows(MonitorQueryWaits.TABLE_NAME, d.Value.Id, conn); });
					devices.Foreach(d => { rowCounter += CountRows(MonitorQueryWaits.TABLE_NAME, d.Value.Id, conn); });
					calc.Add((int)(((long)GetAverageRecordSize(MonitorQueryWaits.TABLE_NAME) * rowCounter) / 1024));

					return calc;
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				return new List<int>();
			}
		}
	}
}
