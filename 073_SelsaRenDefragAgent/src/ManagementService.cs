/*
 * Exposes SQL Server index maintenance to remote clients through a service that keeps one instance
 * per client session. Refresh and duplicate scans start in the background: each task is stored
 * under a new Guid, and the client polls CheckOperationStatusAsync with that id to learn when it
 * has finished and to receive any failure. Analyze, reorganize, rebuild and delete calls run while
 * the client waits. Each first turns local row ids into an IndexId, then writes a start entry to
 * the service log, calls the index manager and writes a finish entry. Policy calls are passed to
 * the scheduler. Every operation gets the token of one shared token source, and Dispose cancels
 * that token before waiting on the stored tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Agent.Properties;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Defrag.Shared.Models;
using System.Data.SqlClient;

namespace SelsaRen.Defrag.Agent
{
	/// <summary>
	/// PerSession gives each client session its own instance, so the operation table and token
	/// source below belong to one session. Reentrant lets the instance accept another call while a
	/// call is waiting on an outgoing call.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Reentrant)]
	public class ManagementService : IManagementService, IDisposable
	{
		private readonly IIndexManager m_indexManager;
		private readonly ISqlObjectInfoProvider m_sqlObjectInfoProvider;
		private readonly IVersionProvider m_versionProvider;
		/// <summary>
		/// Maps the Guid handed to the client to the running task and the message to use if that
		/// task fails. An entry is removed only by CheckOperationStatusAsync, once its task has
		/// finished.
		/// </summary>
		private readonly Dictionary<Guid, Tuple<Task, string>> m_opetations = new Dictionary<Guid, Tuple<Task, string>>();
		/// <summary>
		/// All operations of the session share this token, and Dispose cancels it.
		/// </summary>
		private readonly CancellationTokenSource m_cts = new CancellationTokenSource();
		private readonly ISqlService m_sqlService;

		protected IDataContextFactory DataContextFactory { get; private set; }

		protected IScheduler Scheduler { get; private set; }

		public bool TaskRunning { get; set; }

		/// <summary>
		/// Builds the default dependencies from the two services passed in. The index manager
		/// created here is marked as manually initiated.
		/// </summary>
		public ManagementService(IDataContextFactory dataContextFactory, ISqlService sqlService)
			: this(dataContextFactory,  new Scheduler(dataContextFactory, sqlService),
				 new IndexManager(dataContextFactory, sqlService) { ActivityInitiator = ActivityInitiator.Manual }, sqlService,
				 new SqlObjectInfoProvider(sqlService, dataContextFactory), new VersionProvider())
		{
		}

		public ManagementService(IDataContextFactory dataContextFactory, IScheduler scheduler, IIndexManager indexManager, ISqlService sqlService)
			: this(dataContextFactory, scheduler, indexManager, sqlService, new SqlObjectInfoProvider(sqlService, dataContextFactory), new VersionProvider())
		{
		}

		/// <summary>
		/// Every argument except versionProvider must be non-null. A null versionProvider is
		/// replaced with a new VersionProvider.
		/// </summary>
		public ManagementService(IDataContextFactory dataContextFactory, IScheduler scheduler,
			IIndexManager indexManager, ISqlService sqlService, ISqlObjectInfoProvider sqlObjectInfoProvider, IVersionProvider versionProvider)
		{
			if (dataContextFactory == null)
				throw new ArgumentNullException("dataContextFactory");
			if (scheduler == null)
				throw new ArgumentNullException("scheduler");
			if (indexManager == null)
				throw new ArgumentNullException("indexManager");
			if (sqlService == null)
				throw new ArgumentNullException("sqlService");
			if (sqlObjectInfoProvider == null)
				throw new ArgumentNullException("sqlObjectInfoProvider");

			m_sqlObjectInfoProvider = sqlObjectInfoProvider;
			DataContextFactory = dataContextFactory;
			Scheduler = scheduler;
			m_indexManager = indexManager;
			m_versionProvider = versionProvider ?? new VersionProvider();
			m_sqlObjectInfoProvider = m_sqlObjectInfoProvider ?? new SqlObjectInfoProvider(sqlService, DataContextFactory);
			m_sqlService = sqlService;
		}

		#region IManagementService Members

		/// <summary>
		/// Returns the same instance, so the caller shares this session's operation table and
		/// token.
		/// </summary>
		public IManagementService Create()
		{
			return this;
		}

		/// <summary>
		/// On failure, logs the stored message together with the exception, then rethrows it as
		/// DefragAgentException with the original exception kept as the inner one.
		/// </summary>
		private async Task AwaitTask(Task task, string message)
		{
			try
			{
				await task;
			}
			catch (Exception e)
			{
				Logger.Error("{0}\r\n{1}", message, e);
				throw new DefragAgentException(message, e);
			}
		}

		/// <summary>
		/// The task is already running when it is registered here. The returned task completes at
		/// once with the new id, so the client gets the id without waiting for the work.
		/// </summary>
		private Task<Guid> AddTask(Task task, string messageIfError)
		{
			Guid id = Guid.NewGuid();
			
			this.m_opetations.Add(id, new Tuple<Task, string>(task, messageIfError));

			return Task.FromResult(id);
		}

		/// <summary>
		/// Failures in this refresh reach the client only when it polls with the returned id.
		/// </summary>
		public Task<Guid> RefreshServersAsync(bool recursive, ScanDensity scanDensity)
		{
			Task task = m_sqlObjectInfoProvider.RefreshServersAsync(recursive, m_cts.Token, scanDensity);

			return AddTask(task, Resources.CannotRefreshServers);
		}

		public Task<Guid> RefreshServerAsync(int serverId, bool recursive, ScanDensity scanDensity)
		{
			Task task = m_sqlObjectInfoProvider.RefreshServerAsync(serverId, recursive, m_cts.Token, scanDensity);

			// The server id is formatted into the failure message, so the error the client polls
			// names the server.
			return AddTask(task, string.Format(Resources.CannotRefreshServer, serverId));
		}

		public Task<Guid> RefreshDatabasesAsync(int serverId, bool recursive, ScanDensity scanDensity)
		{
			Task task = m_sqlObjectInfoProvider.RefreshDatabasesAsync(serverId, recursive, m_cts.Token, scanDensity);

			return AddTask(task, Resources.CannotRefreshDatabases);
		}

		/// <summary>
		/// Here scanDensity is the first parameter, but it is passed last to the provider.
		/// </summary>
		public Task<Guid> RefreshTablesAsync(ScanDensity scanDensity, int databaseId, bool recursive )
		{
			Task task = m_sqlObjectInfoProvider.RefreshTablesAsync(databaseId, recursive, m_cts.Token, scanDensity);

			return AddTask(task, Resources.CannotRefreshTables);
		}

		/// <summary>
		/// Unlike the server, database and table refreshes, this one is awaited directly, so a
		/// failure reaches the caller at once as DefragAgentException.
		/// </summary>
		public virtual async Task RefreshIndicesAsync(int tableId, ScanDensity scanDensity)
		{
			try
			{
				await m_sqlObjectInfoProvider.RefreshIndicesAsync(tableId, m_cts.Token, scanDensity);
			}
			catch (Exception e)
			{
				Logger.Error("Cannot refresh indices.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotRefreshIndices, e);
			}
		}

		public async Task RefreshIndexAsync(int indexId, ScanDensity scanDensity)
		{
			await RefreshIndexAsync(indexId, m_cts.Token, scanDensity);
		}

		/// <summary>
		/// A DefragAgentException passes through unchanged, so it is not logged and wrapped a
		/// second time. The public overload passes the session token, and subclasses can pass their
		/// own token here.
		/// </summary>
		protected async Task RefreshIndexAsync(int indexId, CancellationToken cancellationToken, ScanDensity scanDensity)
		{
			try
			{
				await m_sqlObjectInfoProvider.RefreshIndexAsync(indexId, cancellationToken, scanDensity);
			}
			catch (DefragAgentException)
			{
				throw;
			}
			catch (Exception e)
			{
				Logger.Error("Cannot refresh index.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotRefreshIndex, e);
			}
		}

		/// <summary>
		/// Only the most specific non-null id is looked up. For example, with indexId 7 and tableId
		/// 3, only index 7 is read, and its table, database and server are reached through
		/// navigation properties. If every id is null, each part of the IndexId stays null, which
		/// means every instance.
		/// </summary>
		private async Task<IndexId> ConvertLocalToGlobalIdAsync(CancellationToken cancellationToken, int? serverId = null, int? databaseId = null,
			int? tableId = null, int? indexId = null)
		{
			using (IDataContext db = DataContextFactory.Create())
			{
				string server = null;
				int? database = null;
				int? table = null;
				int? index = null;
				string name = null;

				if (indexId != null)
				{
					Index sqlIndex = (await db.Indices.FindAsync(cancellationToken, indexId));

					server = sqlIndex.Table.Database.Server.Name;
					database = sqlIndex.Table.Database.SqlId;
					table = sqlIndex.Table.SqlId;
					index = sqlIndex.SqlId;
					name = sqlIndex.Name;

					double fragmentation = sqlIndex.Fragmentation;
				}
				else if (tableId != null)
				{
					Table sqlTable = (await db.Tables.FindAsync(cancellationToken, tableId));

					server = sqlTable.Database.Server.Name;
					database = sqlTable.Database.SqlId;
					table = sqlTable.SqlId;
					name = sqlTable.Name;
				}
				else if (databaseId != null)
				{
					Database sqlDatabase = (await db.Databases.FindAsync(cancellationToken, databaseId));

					server = sqlDatabase.Server.Name;
					database = sqlDatabase.SqlId;
					name = sqlDatabase.Name;
				}
				else if (serverId != null)
				{
					Server sqlServer = (await db.Servers.FindAsync(cancellationToken, serverId));

					server = sqlServer.Name;
					name = sqlServer.Name;
				}

				// SqlObjectName carries the name of the row that was looked up. SetLogEntryAsync
				// uses it in the log description.
				return new IndexId(server, database, table, index) { SqlObjectName = name };
			}
		}

		/// <summary>
		/// Analysis writes no service log entries, unlike reorganize, rebuild and delete.
		/// </summary>
		public async Task AnalyzeIndicesAsync(ScanDensity scanDensity, int? serverId = null,
			int? databaseId = null, int? tableId = null, int? indexId = null)
		{
			try
			{
				IndexId id = await ConvertLocalToGlobalIdAsync(
					m_cts.Token, serverId, databaseId, tableId, indexId);

				await m_indexManager.AnalyzeAsync(id, scanDensity, m_cts.Token);
			}
			catch (Exception e)
			{
				Logger.Error("Cannot analyze indices.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotAnalyzeIndices, e);
			}
		}

		public async Task ReorganizeIndicesAsync(ScanDensity scanDensity, int? serverId = null,
			int? databaseId = null, int? tableId = null, int? indexId = null)
		{
			try
			{
				IndexId sqlIndexId = await ConvertLocalToGlobalIdAsync(
					m_cts.Token, serverId, databaseId, tableId, indexId);
				
				// The start and finish entries surround the operation. If the manager throws, the
				// finish entry is never written, so the log holds a start entry with no finish
				// entry.
				await SetLogEntryAsync(sqlIndexId, true, (int)IndexAction.Reorganize,m_cts.Token);
				try
				{
					await m_indexManager.ReorganizeAsync(sqlIndexId,scanDensity, m_cts.Token);
				}
				catch (AggregateException ae)
				{
					// Only the aggregate's message is kept and no inner exception is attached. The
					// outer catch then rethrows this exception without logging it.
					throw new DefragAgentException(String.Format(Resources.AggregateExceptionMessage, ae.Message));
				}
				await SetLogEntryAsync(sqlIndexId, false, (int)IndexAction.Reorganize, m_cts.Token);
			}
			catch (DefragAgentException)
			{
				// Lets exceptions from the inner catch, and any DefragAgentException thrown by the
				// steps above, leave unchanged instead of being logged and wrapped again.
				throw;
			}
			catch (Exception e)
			{
				Logger.Error("Cannot reorganize indices.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotReorganizeIndices, e);
			}
		}

		public async Task RebuildIndicesAsync(ScanDensity scanDensity, int? serverId = null,
			int? databaseId = null, int? tableId = null, int? indexId = null, bool fillFactor = false)
		{
			try
			{
				IndexId sqlIndexId = await ConvertLocalToGlobalIdAsync(
					m_cts.Token, serverId, databaseId, tableId, indexId);

				await SetLogEntryAsync(sqlIndexId, true, (int)IndexAction.Rebuild, m_cts.Token);
				try
				{
					// The fillFactor flag is passed to the index manager unchanged.
					await m_indexManager.RebuildAsync(sqlIndexId, scanDensity, m_cts.Token, fillFactor);
				}
				catch (AggregateException ae)
				{
					throw new DefragAgentException(String.Format(Resources.AggregateExceptionMessage, ae.Message));
				}
				await SetLogEntryAsync(sqlIndexId, false, (int)IndexAction.Rebuild, m_cts.Token);
			}
			catch (DefragAgentException)
			{
				throw;
			}
			catch (Exception e)
			{
				Logger.Error("Cannot rebuild indices.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotRebuildIndices, e);
			}
		}

		public async Task RebuildOnlineIndicesAsync(ScanDensity scanDensity, int? serverId = null,
		   int? databaseId = null, int? tableId = null, int? indexId = null, bool fillFactor = false)
		{
			try
			{
				IndexId sqlIndexId = await ConvertLocalToGlobalIdAsync(
					m_cts.Token, serverId, databaseId, tableId, indexId);

				// The log records this as a Rebuild action, the same as the offline rebuild.
				await SetLogEntryAsync(sqlIndexId, true, (int)IndexAction.Rebuild, m_cts.Token);
				try
				{
					await m_indexManager.RebuildOnlineAsync(sqlIndexId, scanDensity, m_cts.Token, fillFactor);
				}
				catch (AggregateException ae)
				{
					throw new DefragAgentException(String.Format(Resources.AggregateExceptionMessage, ae.Message));
				}
				await SetLogEntryAsync(sqlIndexId, false, (int)IndexAction.Rebuild, m_cts.Token);
			}
			catch (DefragAgentException)
			{
				throw;
			}
			catch (Exception e)
			{
				Logger.Error("Cannot rebuild indices.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotRebuildIndices, e);
			}
		}

		public async Task DeleteDuplicateAsync(ScanDensity scanDensity, int? serverId = null,
			int? databaseId = null, int? tableId = null, int? indexId = null)
		{
			try
			{
				IndexId sqlIndexId = await ConvertLocalToGlobalIdAsync(
					m_cts.Token, serverId, databaseId, tableId, indexId);

				await SetLogEntryAsync(sqlIndexId, true, 2, m_cts.Token);
				try
				{
					await m_indexManager.DeleteDuplicateAsync(sqlIndexId, m_cts.Token , scanDensity);
				}
				catch (AggregateException ae)
				{
					throw new DefragAgentException(String.Format(Resources.AggregateExceptionMessage, ae.Message));
				}
				await SetLogEntryAsync(sqlIndexId, false, 2, m_cts.Token);
			}
			catch (DefragAgentException)
			{
				throw;
			}
			catch (Exception e)
			{
				Logger.Error("Cannot delete duplicate indices.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotDeleteDuplicateIndices, e);
			}
		}

		/// <summary>
		/// The instance level is taken from the most specific part that is set: index, then table,
		/// database, server, and otherwise "All instances". For example, an IndexId holding only a
		/// server name gives "server". An action type outside the three cases leaves currentAction
		/// empty. Exactly one Info entry is written for each call.
		/// </summary>
		private async Task SetLogEntryAsync(IndexId indexId, bool start, int actionType, CancellationToken cancellationToken)
		{
			string instance = "All instances";
			string currentAction = string.Empty;
			if (indexId.IndexSqlId.HasValue) instance = "index";
			else if (indexId.TableSqlId.HasValue) instance = "table";
			else if (indexId.DatabaseSqlId.HasValue) instance = "database";
			else if (!string.IsNullOrEmpty(indexId.ServerName)) instance = "server";
			switch (actionType)
			{
				case (int)IndexAction.Rebuild:
					currentAction = Resources.IndexRebuilding;
					break;
				case (int)IndexAction.Reorganize:
					currentAction = Resources.IndexReorganizing;
					break;
				case (int)IndexAction.DeleteDuplicate:
					currentAction = Resources.IndexDeleting;
					break;
			}
			string description = (start) ? string.Format(Resources.OperationStartsFor, currentAction, instance, indexId.SqlObjectName) :
									string.Format(Resources.OperationFinishedFor, currentAction, instance, indexId.SqlObjectName);
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("''");
			// The count of 1 removes only the first pair of consecutive single quotes; any later
			// pairs stay in the text.
			description = regex.Replace(description, "", 1); //Deleting ''Index''
			// Each entry uses its own data context and is saved at once, so a start entry is
			// stored even if the operation later fails.
			using (IDataContext db = DataContextFactory.Create())
			{
				db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(currentAction, instance, description, ServiceLogEntryLevel.Info));
				await db.SaveChangesAsync(cancellationToken);
			}
		}
		
		/// <summary>
		/// Each policy call passes the policy id to the scheduler, logs any failure and rethrows it
		/// as DefragAgentException with a fixed message.
		/// </summary>
		public async Task NotifyPolicyAddedAsync(int policyId)
		{
			try
			{
				await Scheduler.AddPolicyAsync(policyId);
			}
			catch (Exception e)
			{
				Logger.Error("Cannot schedule policy.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotSchedulePolicy, e);
			}
		}

		public async Task NotifyPolicyUpdatedAsync(int policyId)
		{
			try
			{
				await Scheduler.UpdatePolicyAsync(policyId);
			}
			catch (Exception e)
			{
				Logger.Error("Cannot reschedule policy.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotReschedulePolicy, e);
			}
		}

		public async Task NotifyPolicyDeletedAsync(int policyId)
		{
			try
			{
				await Scheduler.RemovePolicyAsync(policyId);
			}
			catch (Exception e)
			{
				Logger.Error("Cannot remove policy from schedule.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotRemovePolicyFromSchedule, e);
			}
		}

		public async Task RunPolicyAsync(int policyId)
		{
			try
			{
				await Scheduler.RunPolicyAsync(policyId);
			}
			catch (Exception e)
			{
				Logger.Error("Cannot run policy.\r\n{0}", e);
				throw new DefragAgentException(Resources.CannotRunPolicy, e);
			}
		}

		public async Task CancelPolicyExecution(int policyId)
		{
			try
			{
				await Scheduler.CancelPolicyExecution(policyId);
			}
			catch (Exception e)
			{
				Logger.Error("Cannot cancel policy.\r\n{0}", e);
				throw new DefragAgentException("Cannot cancel policy execution", e);
			}
		}

		/// <summary>
		/// Opens a connection and closes it straight away. Any failure, including a malformed
		/// connection string, becomes AgentConnectionException carrying only the message text.
		/// </summary>
		public async Task CheckConnectionAsync(string connectionString)
		{
			try
			{
				using (SqlConnection connection = new SqlConnection(connectionString))
				{
					await connection.OpenAsync();
				}
			}
			catch (Exception e)
			{
				throw new AgentConnectionException(e.Message);
			}
		}

		/// <summary>
		/// An id that is unknown, or already removed, throws KeyNotFoundException from the
		/// dictionary lookup, which sits outside the try. The method returns false while the task
		/// is still running. Once the task has finished, the finally block removes the entry
		/// whether it succeeded or failed, so polling the same id a second time throws. A cancelled
		/// task rethrows when awaited and reaches the client as DefragAgentException.
		/// </summary>
		public async Task<bool> CheckOperationStatusAsync(Guid operationId)
		{
			Tuple<Task, string> t = m_opetations[operationId];
			if (t.Item1.IsFaulted || t.Item1.IsCompleted)
			{
				try
				{
					await AwaitTask(t.Item1, t.Item2);

					return true;
				}
				finally
				{
					m_opetations.Remove(operationId);
				}
			}
			return false;
		}

		/// <summary>
		/// Cancels the shared token first, so background work can stop. It then waits on each
		/// stored task and ignores their errors, and only after that disposes the scheduler.
		/// </summary>
		public virtual async void Dispose()
		{
			m_cts.Cancel();
			foreach (KeyValuePair<Guid, Tuple<Task, string>> t in m_opetations)
			{
				try
				{
					await t.Value.Item1;
				}
				catch (Exception)
				{
				}
			}

			Scheduler.Dispose();
		}

		public bool CheckAgentVersion(int version)
		{
			// VersionProvider returns true only when the given version is greater than the agent's
			// own version.
			return m_versionProvider.CompareAgentVersion(version);
		}

		public int ReturnAgnetVersion()
		{
			return m_versionProvider.SendAgentVersion();
		}

		/// <summary>
		/// The duplicate scan runs in the background like the refreshes, and the client polls it by
		/// the returned id.
		/// </summary>
		public Task<Guid> GetDuplicates(int serverId, ScanDensity scanDensity)
		{
			var task = m_sqlObjectInfoProvider.GetDuplicates(serverId, scanDensity, m_cts.Token);
			return AddTask(task, "Cannot refresh duplicate indexes");
		}

		public Task<Guid> GetDuplicatesForDatabase(int serverId, int sqlId, ScanDensity scanDensity)
		{
			var task = m_sqlObjectInfoProvider.GetDuplicatesForDatabase(serverId, sqlId, scanDensity, m_cts.Token);
			return AddTask(task, "Cannot refresh duplicate indexes for selected database");
		}

		/// <summary>
		/// If no server in the local data has this name, the method returns a ResourcesModel with
		/// default values. It passes CancellationToken.None, so cancelling the session token does
		/// not stop it. The transaction log figure covers only the given database ids.
		/// </summary>
		public async Task<ResourcesModel> GetResources(string serverName, List<int?> dataBasesId)
		{
			EnvironmentResourcesProvider m_environmentResourcesProvider = new EnvironmentResourcesProvider(m_sqlService);
			ResourcesModel m_resources = new ResourcesModel();
			using (IDataContext db = DataContextFactory.Create())
			{
				Server server = db.Servers.Where(x => x.Name == serverName).FirstOrDefault();
				if (server != null)
				{
					EnvironmentResources resources = await m_environmentResourcesProvider.GetResourcesAsync(server, CancellationToken.None);
					m_resources.HddUsage = resources.HardDiskUsage;
					m_resources.MemoryUsage = resources.MemoryUsage;
					m_resources.ActiveJob = resources.ActiveJobCount;
					m_resources.ActiveTransactions = resources.ActiveTransactionCount;
					m_resources.CpuUsage = resources.ProcessorLoad;
					m_resources.TransLog = await m_environmentResourcesProvider.GetTransLogUsageAsync(server, dataBasesId, CancellationToken.None);
				}
			}
			return m_resources;
		}

		#endregion
	}
}
