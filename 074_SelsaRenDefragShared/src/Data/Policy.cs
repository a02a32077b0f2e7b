using System;
using System.Collections.Generic;

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: a maintenance policy the agent runs.
	/// </summary>
	public class Policy : IEntityBase
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public bool Enabled { get; set; }

		public virtual PolicySchedule Schedule { get; set; }

		public virtual ICollection<PolicyTarget> Targets { get; set; } = new List<PolicyTarget>();

		public virtual ICollection<PolicyNotification> Notifications { get; set; } = new List<PolicyNotification>();

		public PolicyStatus CurrentStatus { get; set; }

		public DateTimeOffset? LastRun { get; set; }

		public PolicyRunResult? LastRunResult { get; set; }

		public string LastRunMessage { get; set; }

		public ScanDensity ScanDensity { get; set; }

		/// <summary>
		/// Rebuilding (offline) or RebuildingOnline: how the policy rebuilds an index.
		/// </summary>
		public IndexStatus RebuildStatus { get; set; }

		public bool NeedRebuild { get; set; }

		public bool NeedReorganize { get; set; }

		public int RebuildFragmentationThreshold { get; set; }

		public int ReorganizeFragmentationThreshold { get; set; }

		public int? MinPages { get; set; }

		public int? MaxPages { get; set; }

		public int Maxdop { get; set; }

		public OrderOperation OrderOperation { get; set; }

		public Sorting Sorting { get; set; }

		public int? PercentOfIndexes { get; set; }

		/// <summary>
		/// Minutes a run may take before it stops; 0 for no limit.
		/// </summary>
		public int CancelInterval { get; set; }

		/// <summary>
		/// Minutes to put a run off while a database it works on holds locks; 0 not to wait.
		/// </summary>
		public int DelayOnLock { get; set; }

		public int MaxFailuresCount { get; set; }

		public int RetryPostponeMinutes { get; set; }

		public int? MaxProcessorLoadCheck { get; set; }

		public int? MaxMemoryUsageCheck { get; set; }

		public int? MaxHardDiskUsageCheck { get; set; }

		public int? MaxTransactionLogUsageCheck { get; set; }

		public int? MaxActiveTransactionCountCheck { get; set; }

		public int? MaxActiveJobCountCheck { get; set; }

		public int? MaxPageDensityCheck { get; set; }

		public string ScriptBefore { get; set; }

		public string ScriptAfter { get; set; }

		/// <summary>
		/// Next run of a policy after the given time: none while it is disabled or has no schedule.
		/// </summary>
		public DateTimeOffset? GetNextRun(DateTimeOffset after)
		{
			if (!Enabled || Schedule == null)
			{
				return null;
			}

			return Schedule.GetNextRun(after);
		}
	}
}
