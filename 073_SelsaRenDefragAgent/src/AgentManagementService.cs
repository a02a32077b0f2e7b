/*
 * Extends ManagementService with agent start-up and shutdown. InitializeAsync first binds the
 * repository to one machine through the "AgentMachineId" setting. It then refreshes every index
 * that is not Ready, resets all active policies to NotActive, registers every policy with the
 * scheduler, and finally starts the statistics updaters concurrently. The constructors chain
 * together: the short ones create SqlService, MachineIdProvider, Scheduler, IndexManager and four
 * updaters, all sharing one factory and one SQL service.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using SelsaRen.Common;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Agent.Properties;
using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Defrag.Shared.Data.Extensions;

namespace SelsaRen.Defrag.Agent
{
	public class AgentManagementService : ManagementService
	{
		private readonly IMachineIdProvider m_machineIdProvider;
		private readonly IStatisticsUpdater[] m_statisticsUpdaters;

		public AgentManagementService(IDataContextFactory dataContextFactory)
			: this(
				dataContextFactory,
				new SqlService(),
				new MachineIdProvider())
		{
		}

		public AgentManagementService(IDataContextFactory dataContextFactory, ISqlService sqlService,
			IMachineIdProvider machineIdProvider)
			: this(
				dataContextFactory,
				sqlService,
				new Scheduler(dataContextFactory, sqlService),
				new IndexManager(dataContextFactory, sqlService),
				machineIdProvider,
				new IStatisticsUpdater[]
				{
					new IndexStatisticsUpdater(dataContextFactory, sqlService),
					new ServerStatisticsUpdater(dataContextFactory, sqlService),
					new IndexPrediction(dataContextFactory, sqlService),
                    new IndexMissingAlerts(dataContextFactory,sqlService)
				})
		{
		}

		public AgentManagementService(IDataContextFactory dataContextFactory, ISqlService sqlService, IScheduler scheduler,
			IIndexManager indexManager, IMachineIdProvider machineIdProvider,
			IStatisticsUpdater[] statisticsUpdaters)
			: base(dataContextFactory, scheduler, indexManager, sqlService)
		{
			if (machineIdProvider == null)
			{
				throw new ArgumentNullException(nameof(machineIdProvider));
			}
			m_machineIdProvider = machineIdProvider;
			// A null array becomes an empty one, so Task.WhenAll in InitializeAsync and
			// Array.ForEach in Dispose work when no updaters are given.
			m_statisticsUpdaters = statisticsUpdaters ?? new IStatisticsUpdater[0];
		}

		public async Task InitializeAsync(CancellationToken cancellationToken, ScanDensity scanDensity)
		{
			using (var db = DataContextFactory.Create())
			{
				var agentMachineId = await db.Settings.GetValueAsync("AgentMachineId", cancellationToken);
				var currentMachineId = m_machineIdProvider.GetMachineId();
				// On first run the current machine id is stored. Later runs compare it
				// case-insensitively, and a mismatch logs and throws before any index or policy
				// work.
				if (string.IsNullOrEmpty(agentMachineId))
				{
					await db.Settings.SetValueAsync("AgentMachineId", currentMachineId, cancellationToken);
					await db.SaveChangesAsync(cancellationToken);
				}
				else
				{
					if (!string.Equals(agentMachineId, currentMachineId, StringComparison.OrdinalIgnoreCase))
					{
						Logger.Error(Resources.CRDIsConfiguredToWorkWithAnotherAgent);
						throw new RepositoryException(Resources.CRDIsConfiguredToWorkWithAnotherAgent);
					}
				}
				// Ids are loaded first, then each index is refreshed sequentially, one await at a
				// time.
				var indexIds = await db.Indices
					.Where(x => x.IndexStatus != IndexStatus.Ready)
					.Select(p => p.Id)
					.ToArrayAsync(cancellationToken);

				foreach (var id in indexIds)
				{
					await RefreshIndexAsync(id, cancellationToken, scanDensity);
				}

				var ids = await db.Policies
					.Where(p => p.CurrentStatus != PolicyStatus.NotActive)
					.Select(p => p.Id)
					.ToArrayAsync(cancellationToken);

				// Each policy is loaded by key and marked NotActive; all changes are saved
				// together by the next SaveChangesAsync.
				foreach (var pid in ids)
				{
					var pl = await db.Policies.FindAsync(cancellationToken, pid);
					pl.CurrentStatus = PolicyStatus.NotActive;
				}

				await db.SaveChangesAsync(cancellationToken);

				var policyIds = await db.Policies
					.Select(p => p.Id)
					.ToArrayAsync(cancellationToken);

				// Every policy is scheduled, including the ones just reset, and cancellation is
				// checked before each one.
				foreach (var policyId in policyIds)
				{
					cancellationToken.ThrowIfCancellationRequested();
					await Scheduler.AddPolicyAsync(policyId);
				}
			}

			// Updaters start only after all policies are scheduled, and they run concurrently.
			await Task.WhenAll(m_statisticsUpdaters.Select(x => x.StartAsync(cancellationToken)));
		}

		/// <summary>
		/// The first updater must be an IndexStatisticsUpdater, as the second constructor arranges.
		/// Its ScanDensity is set before the base refresh runs.
		/// </summary>
		public override async Task RefreshIndicesAsync(int tableId, ScanDensity scanDensity)
		{
            (m_statisticsUpdaters[0] as IndexStatisticsUpdater).ScanDensity = scanDensity;
            await base.RefreshIndicesAsync(tableId, scanDensity);
		}

		public override void Dispose()
		{
			// Each updater is stopped before the base class disposes its own resources.
			Array.ForEach(m_statisticsUpdaters, x => x.Stop());
			base.Dispose();
		}
    }
}
