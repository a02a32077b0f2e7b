#region

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitoring.Dapper;

#endregion

namespace SelsaRen.Monitor.Crd.Api
{
	public static partial class MonitorDataManager
	{
		public static bool QueryPurgeDataForDatabase(MonitorPurgingTime purge)
		{
			try
			{
				using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
				{
					var now = DateTimeOffset.Now;

					#region Cached data

					var databases = MonitorCache.Cache.Databases.Where(d=>d.Value.ParentId == purge.SourceId);
					var parentMachine = MonitorCache.Cache.Servers.Values.Where(s=>s.Id == purge.SourceId).FirstOrDefault().ParentId;
					var devices = MonitorCache.Cache.Devices.Where(d=>d.Value.ParentId == parentMachine);

					#endregion

					#region Alerts

					if (purge.AlertsPeriodOn)
					{
						if (purge.AlertsPeriodValue >= 0)
						{
							databases.Foreach(d =>
								ExecutePurgeLoop(conn, 
									string.Format(DELETE_BATCH, 
										"MonitorAlerts", "TimeRaised", purge.AlertsPeriodValue, d.Value.Id),
									now));

							var q1 = string.Format(DELETE_BATCH,
									"MonitorAlerts", "TimeRaised", purge.AlertsPeriodValue, purge.SourceId);
							
							ExecutePurgeLoop(conn, q1, now);

							devices.Foreach(d=>
								ExecutePurgeLoop(conn,
									string.Format(DELETE_BATCH,
										"MonitorAlerts", "TimeRaised", purge.AlertsPeriodValue, d.Value.Id),
									now));
							
							ExecutePurgeLoop(conn,
								string.Format(DELETE_BATCH,
									"MonitorAlerts", "TimeRaised", purge.AlertsPeriodValue, parentMachine),
									now);
						}
						else
						{
							conn.Execute(@"TRUNCATE TABLE [SelsaRen].[MonitorAlerts];");
						}
					}

					#endregion

					#region Measured

					if (purge.MeasuredValuesPeriodOn)
					{
						if (purge.MeasuredValuesPeriodValue >= 0)
						{
							databases.Foreach(d =>
							{
								ExecutePurgeLoop(conn,
									string.Format(DELETE_BATCH,
										"MonitorMeasuredValues", "MeasuredAt", purge.MeasuredValuesPeriodValue,
										d.Value.Id), now);

								ExecutePurgeLoop(conn,
									string.Format(DELETE_BATCH,
										"MonitorMeasuredValuesArchive", "MeasuredAt", purge.MeasuredValuesPeriodValue,
										d.Value.Id), now);
							});

							var q1 = string.Format(DELETE_BATCH,
									"MonitorMeasuredValues", "MeasuredAt", purge.MeasuredValuesPeriodValue,
									purge.SourceId);

							var q2 = string.Format(DELETE_BATCH,
									"MonitorMeasuredValuesArchive", "MeasuredAt", purge.MeasuredValuesPeriodValue,
									purge.SourceId);

							ExecutePurgeLoop(conn, q1, now);
							ExecutePurgeLoop(conn, q2, now);

							devices.Foreach(d =>
							{
								ExecutePurgeLoop(conn,
									string.Format(DELETE_BATCH,
										"MonitorMeasuredValues", "MeasuredAt", purge.MeasuredValuesPeriodValue,
										d.Value.Id), now);

								ExecutePurgeLoop(conn,
									string.Format(DELETE_BATCH,
										"MonitorMeasuredValuesArchive", "MeasuredAt", purge.MeasuredValuesPeriodValue,
										d.Value.Id), now);
							});

							ExecutePurgeLoop(conn,
								string.Format(DELETE_BATCH,
									"MonitorMeasuredValues", "MeasuredAt", purge.MeasuredValuesPeriodValue,
									parentMachine), now);

							ExecutePurgeLoop(conn,
								string.Format(DELETE_BATCH,
									"MonitorMeasuredValuesArchive", "MeasuredAt", purge.MeasuredValuesPeriodValue,
									parentMachine), now);
						}
						else
						{
							conn.Execute(
								@"TRUNCATE TABLE [SelsaRen].[MonitorMeasuredValues];
                                       TRUNCATE TABLE [SelsaRen].[MonitorMeasuredValuesArchive];");
						}
					}

					#endregion

					#region Query waits

					if (purge.QueryWaitsPeriodOn)
					{
						//dependent on server/instance
						if (purge.QueryWaitsPeriodValue >= 0)
						{
							var q1 = string.Format(DELETE_BATCH,
									"MonitorQueryWaits", "MeasuredAt", purge.QueryWaitsPeriodValue,
									purge.SourceId);

							ExecutePurgeLoop(conn, q1, now);
						}
						else
						{
							conn.Execute(@"TRUNCATE TABLE [SelsaRen].[MonitorQueryWaits];");
						}
					}

					#endregion

					#region Deadlocks

					if(purge.DeadlocksPeriodOn)
					{
						if (purge.DeadlocksPeriodValue >= 0)
						{
							var q1 = string.Format(DELETE_BATCH,
									"MonitorDeadlocks", "TimeRaised", purge.DeadlocksPeriodValue,
									purge.SourceId);

							ExecutePurgeLoop(conn, q1, now);
						}
						else
						{
							conn.Execute(@"TRUNCATE TABLE [SelsaRen].[MonitorDeadlocks];");
						}
					}

					#endregion
				}
				return true;
			}
			catch (Exception e)
			{
				SelsaRen.Common.Logging.Logger.Exception(e);
				return false;
			}
		}

		public static IEnumerable<MonitorQueryValue> QueryAllQueriesForSpecificServer(MonitorServer server,
			MonitorDatabase database, int queryCount, bool showAllQueries)
		{
			const string queryTemplate = @"SELECT TOP {0} 
                            SUBSTRING(qt.text, qs.statement_start_offset / 2 + 1, 
                             (CASE 
                                WHEN qs.statement_end_offset = -1 THEN LEN(CONVERT(nvarchar(MAX), qt.text)) * 2 
                                ELSE qs.statement_end_offset + 2 
                              END - qs.statement_start_offset
                             ) / 2)                                                    AS [QueryText],
                            'Q#' + CAST(ABS(CHECKSUM(qs.sql_handle)) AS nvarchar(256)) AS [LocalId],
                            DB_NAME(CAST(qp.value AS int))                             AS [DatabaseName],
                            qs.execution_count                                         AS [ExecutionCount],
                            qs.total_worker_time                                       AS [TotalCPUTime],
                            qs.total_physical_reads                                    AS [TotalPhysicalReads],
                            qs.total_logical_reads                                     AS [TotalLogicalReads],
                            qs.total_logical_writes                                    AS [TotalLogicalWrites],
                            qs.total_elapsed_time                                      AS [TotalDuration],
                            qs.last_execution_time                                     AS [LastExecutionTime],
                            CAST(qs.sql_handle AS binary(20))                          AS [SqlHandle],
                            CONVERT(varchar(128), qs.plan_handle, 2)                   AS [PlanHandle]
                          FROM sys.dm_exec_query_stats                              AS qs 
                            CROSS APPLY sys.dm_exec_sql_text(qs.sql_handle)         AS qt 
                            CROSS APPLY sys.dm_exec_plan_attributes(qs.plan_handle) AS qp
                          WHERE
                            qp.attribute = 'dbid' AND {1} {3}
                          ORDER BY {2}";

			string filter = string.Empty;
			if (server.CloudType == ServerCloudType.None && database != null)
			{
				filter = string.Format("AND CAST(qp.value AS int) = {0}", database.DatabaseId);
			}
			else if (!showAllQueries)
			{
				var databaseIds =
					MonitorCache.Cache.Databases.GetAllByParent(server.Id)
						.Where(p => p.Enabled)
						.GroupBy(k => k.DatabaseId)
						.Select(p => p.Key);

				if (databaseIds.IsNullOrEmpty())
				{
					SelsaRen.Common.Logging.Logger.Info("Database list is empty.");
					return new List<MonitorQueryValue>();
				}

				filter = "AND CAST(qp.value AS INT) IN (" + string.Join(",", databaseIds) + ")";
			}

			var q1 = string.Format(queryTemplate, queryCount, @"qs.total_elapsed_time >= 0 AND qs.execution_count > 0",
				"(qs.total_elapsed_time *1.0) / (qs.execution_count * 1.0)  DESC", filter);

			var q2 = string.Format(queryTemplate, queryCount, @"qs.total_worker_time >= 0 AND qs.execution_count > 0",
				"(qs.total_worker_time * 1.0) / (qs.execution_count * 1.0)  DESC", filter);

			var q3 = string.Format(queryTemplate, queryCount, @"qs.total_physical_reads >= 0 AND qs.total_elapsed_time > 0",
				"(qs.total_physical_reads * 1.0) / (qs.total_elapsed_time * 1.0) DESC", filter);

			using (var conn = SharedHelpers.GetOpenServerConnection(server, dataOnly:true))
			{
				var a = conn.Query<MonitorQueryValue>(q1);
				var b = conn.Query<MonitorQueryValue>(q2);
				var c = conn.Query<MonitorQueryValue>(q3);

				return
					a.Union(b.Union(c)).GroupBy(o => o.SQLHandle, new ArrayComparer<byte>())
						.Select(g => g.First())
						.ToList();
			}
		}


		public static List<MonitorQueryValue> FindStoredQueryWaits(List<MonitorQueryValue> queryValues)
		{
			const string query = @"SELECT * FROM [SelsaRen].[fnMatchQueryWaitsByPlanHandles](@PlanHandles)";

			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				var wids = conn.Query<MonitorQueryValue>(query, new { PlanHandles = string.Join("|", queryValues.Select(q => q.PlanHandle)) });

				foreach (var queryValue in queryValues)
				{
					var qv = wids.FirstOrDefault(q => q.PlanHandle == queryValue.PlanHandle);
					queryValue.Id = qv == null ? Guid.Empty : qv.Id;
				}

				return queryValues;
			}
		}


		public static List<MonitorQueryWaits> QueryAllQueriesForSqlHandle(byte[] sqlHandle,DateTimeOffset from, DateTimeOffset to)
		{
			const string query = @"SELECT * FROM [SelsaRen].[fnGetAllQueryWaitsForHandle](@SqlHandle, @StartDate, @EndDate)";

			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				return conn.Query<MonitorQueryWaits>(query, new {SqlHandle = sqlHandle, StartDate = from, EndDate = to}).ToList();
			}
		}

		public static MonitorQueryWaits QueryQueryWaits(Guid queryId)
		{
			const string query = @"SELECT * FROM [SelsaRen].[MonitorQueryWaits] WITH (NOLOCK) WHERE Id = @Id";

			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				return conn.Query<MonitorQueryWaits>(query, new {Id = queryId}).FirstOrDefault();
			}
		}

		public static MonitorQueryWaits QueryQueryWaitsWithLocalId(Guid queryId)
		{
			const string query = @"SELECT qw.*, ISNULL(qt.[QueryName], 'Q#' + CAST(ABS(CHECKSUM(qw.[SqlHandle])) AS nvarchar(256))) AS [LocalId]
                          FROM [SelsaRen].[MonitorQueryWaits] AS qw WITH (NOLOCK)
                          LEFT JOIN [SelsaRen].[MonitorQueryTexts] AS qt ON
                              qt.[Id] = qw.[QueryTextId]
                          WHERE qw.[Id] = @Id";

			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				return conn.Query<MonitorQueryWaits>(query, new { Id = queryId }).FirstOrDefault();
			}
		}

		public static MonitorQueryLookupInfo GetMonitorQueryLookupInfo(Guid id)
		{
			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				return conn.Query<MonitorQueryLookupInfo>("SELECT * FROM [SelsaRen].[MonitorQueryLookupInfo] WITH(NOLOCK) WHERE Id = @Id", new { Id = id }).FirstOrDefault();
			}
		}


		public static void UpdateQuery(MonitorQueryText qtext, bool onoff)
		{
			const string update = @"UPDATE[SelsaRen].[MonitorQueryTexts]
                             SET [Enabled] = @Enabled
                             WHERE [Id] = @Id";

			if (qtext.Id == Guid.Empty)
			{
				const string insert = @"INSERT INTO[SelsaRen].[MonitorQueryTexts] ([Id] ,[SourceId] ,[SqlHandle] ,[SqlText] ,[QueryName] ,[Enabled])
                                VALUES  ( @Id , @SourceId , @SqlHandle , '' , NULL, @Enabled)";


				const string update2 = @"UPDATE [SelsaRen].[MonitorQueryWaits]
                                 SET  [QueryTextId] = @QueryTextId
                                      WHERE SqlHandle = @SqlHandle AND [QueryTextId] = '00000000-0000-0000-0000-000000000000'";

				using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
				{
					try
					{
						qtext.Id = Guid.NewGuid();
						qtext.SqlText = string.Empty;
						qtext.Enabled = onoff;

						conn.Execute(insert, qtext);
						conn.Execute(update2, new {QueryTextId = qtext.Id, SqlHandle = qtext.SqlHandle});
					}
					catch (Exception e)
					{
						SelsaRen.Common.Logging.Logger.Exception(e);
					}
				}
			}
			else
			{
				using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
				{
					try
					{
						conn.Execute(update, new {Id = qtext.Id, Enabled = onoff});
					}
					catch (Exception e)
					{
						SelsaRen.Common.Logging.Logger.Exception(e);
					}
				}
			}
		}

		public static IEnumerable<MonitorQueryWaits> QueryWaitHistory(MonitorQueryWaits row, DateTimeOffset from,
			DateTimeOffset to)
		{
			const string query =
				@"SELECT * FROM [SelsaRen].[fnGetQueryHistoryCumulative](@SqlHandle, @DateStart, @DateEnd, @SourceId, [SelsaRen].[fnCalculateInterval](@DateStart, @DateEnd)) ORDER BY [MeasuredAt]";

			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				try
				{
					return
						conn.Query<MonitorQueryWaits>(query,
							new {SqlHandle = row.SqlHandle, DateStart = from, DateEnd = to, SourceId = row.SourceId});
				}
				catch (Exception e)
				{
					SelsaRen.Common.Logging.Logger.Exception(e);
					return new List<MonitorQueryWaits>();
				}
			}
		}

		public static MonitorQueryWaits QueryBySPID(MonitorServer server, int spid, DateTimeOffset start,
			DateTimeOffset end)
		{
			const string query =
				@"SELECT W.* , T.[SqlText], T.[QueryName] as [LocalId] 
                            FROM [SelsaRen].[MonitorQueryWaits] W WITH(NOLOCK)
                            RIGHT JOIN [SelsaRen].[MonitorQueryTexts] T WITH(NOLOCK) ON W.[QueryTextId] = T.[Id]
                            WHERE W.[SourceId] = @SourceId AND W.[SPID] = @Spid AND  
                                  @DateStart <= TODATETIMEOFFSET(DATEADD(ms, W.[ElapsedTime], cast(W.[MeasuredAt] as datetime)), DATEPART(TZ, SYSDATETIMEOFFSET())) AND
                                  TODATETIMEOFFSET(DATEADD(ms, W.[ElapsedTime], cast(W.[MeasuredAt] as datetime)), DATEPART(TZ, SYSDATETIMEOFFSET())) <= @DateEnd";
			using (var conn = SharedHelpers.GetOpenSelsaRenMonitorConnection())
			{
				try
				{
					return
						conn.Query<MonitorQueryWaits>(query,
							new {SourceId = server.Id, Spid = spid, DateStart = start, DateEnd = end}).FirstOrDefault();
				}
				catch (Exception e)
				{
					SelsaRen.Common.Logging.Logger.Exception(e);
					return null;
				}
			}
		}
	}
}
