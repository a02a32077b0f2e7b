/*
 * Wraps a Policy entity for the UI, with properties that read and write the entity directly, so
 * edits land on the same object that is later saved. Each optional limit appears as a Defines flag
 * plus a value, and both read the same nullable column. A second constructor fills a policy from a
 * template. SetTargetsAsync makes the target list match a selection, expanding non-index objects
 * into their indexes. The delete, enable, disable and run operations each open their own data
 * context, reload or check the stored policy, save it, and call the management service.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Extensions;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;

namespace SelsaRen.Defrag.UI.ViewModels
{
    /// <summary>
    /// Keeps no copy of policy data: apart from Checker and the cached Schedule wrapper, every
    /// property goes through Policy, so replacing Policy (as the enable, disable and run methods
    /// do) changes what every property returns. Setters raise no change notification.
    /// </summary>
    public class PolicyViewModel: ViewModelBase
    {
        /// <summary>
        /// Both factories come from Program.Services in each constructor; each operation creates
        /// and disposes its own context and service client instead of holding one.
        /// </summary>
        private readonly IDataContextFactory m_dataContextFactory;
        private readonly IFactory<IManagementService> m_managementServiceFactory;
        public Policy Policy { get; private set; }
        /// <summary>
        /// Chains to the main constructor with a new, unsaved Policy entity.
        /// </summary>
        public PolicyViewModel()
            : this(new Policy())
        {
        }
        public PolicyViewModel(Policy policy)
        {
            // Rejected up front because every pass-through property dereferences Policy.
            if (policy == null)
                throw new ArgumentNullException("policy");
            Policy = policy;

            m_dataContextFactory = Program.Services.DataContextFactory;
            m_managementServiceFactory = Program.Services.ManagementServiceFactory;


        }
        /// <summary>
        /// This is for creating new policiies based on the provided policy template
        /// </summary>
        public PolicyViewModel(PolicyTemplate template, Policy policy)
        {
            // Only the template is checked here; the policy argument is stored as given.
            if (template == null)
            {
                throw new global::System.ArgumentNullException("Policy template unknown");
            }
            this.Policy = policy;

            m_dataContextFactory = Program.Services.DataContextFactory;
            m_managementServiceFactory = Program.Services.ManagementServiceFactory;

            this.Description = template.Description;

            this.ReorganizeFragmentationThreshold = template.ReorganizeFragmentationThreshold;
            this.RebuildFragmentationThreshold = template.RebuildFragmentationThreshold;


            this.Rebuild = template.RebuildType;
            this.ScanDensity = template.ScanDensity;

            // Each flag is set before its value because a Defines setter overwrites the column
            // with a default; in the other order the template value would be lost. Example:
            // template MinPages 50 first sets MinPages to 0 through the flag, then to 50. When the
            // template does not define a limit, the policy's existing value is left alone.
            if (template.DefinesMinPages)
            {
                this.DefinesMinPages = template.DefinesMinPages;
                this.MinPages = template.MinPages;
            }
            if (template.DefinesMaxPages)
            {
                this.DefinesMaxPages = template.DefinesMaxPages;
                this.MaxPages = template.MaxPages;
            }
            if (template.DefinesPercentOfIndexes)
            {
                this.DefinesPercentOfIndexex = template.DefinesPercentOfIndexes;
                this.PercentOfIndexex = template.PercentOfIndexes;
            }
            if (template.DefinesProcessorLoadThreshold)
            {
                this.DefinesProcessorLoadThreshold = template.DefinesProcessorLoadThreshold;
                this.ProcessorLoadThreshold = template.ProcessorLoadThreshold;
            }
            if (template.DefinesPageDensityThreshold)
            {
                this.DefinesPageDensityThreshold = template.DefinesPageDensityThreshold;
                this.PageDensityThreshold = template.PageDensityThreshold;
            }
            if (template.DefinesMemoryUsageThreshold)
            {
                this.DefinesMemoryUsageThreshold = template.DefinesMemoryUsageThreshold;
                this.MemoryUsageThreshold = template.MemoryUsageThreshold;
            }
            if (template.DefinesHardDiskUsageThreshold)
            {
                this.DefinesHardDiskUsageThreshold = template.DefinesHardDiskUsageThreshold;
                this.HardDiskUsageThreshold = template.HardDiskUsageThreshold;
            }

            // The rebuild and reorganize flags are copied whether or not any limit is defined.
            this.NeedRebuild = template.NeedToRebuild;
            this.NeedReogranize = template.NeedToReorganize;

        }

        public bool Checker { get; set; }
        public int Id
        {
            get { return Policy.Id; }
            set { Policy.Id = value; }
        }

        public string Name
        {
            get { return Policy.Name; }
            set { Policy.Name = value; }
        }

        public bool Enabled
        {
            get { return Policy.Enabled; }
            set { Policy.Enabled = value; }
        }
        
        public string Description
        {
            get { return Policy.Description; }
            set { Policy.Description = value; }
        }

        public int ReorganizeFragmentationThreshold
        {
            get { return Policy.ReorganizeFragmentationThreshold; }
            set { Policy.ReorganizeFragmentationThreshold = value; }
        }

        public int RebuildFragmentationThreshold
        {
            get { return Policy.RebuildFragmentationThreshold; }
            set { Policy.RebuildFragmentationThreshold = value; }
        }

        public ScanDensity ScanDensity
        {
            get { return Policy.ScanDensity; }
            set { Policy.ScanDensity = value; }
        }

        #region Policy filters
        /// <summary>
        /// The flag is derived from whether the column holds a value. Setting it true stores 0 even
        /// over an existing limit; setting it false stores null. The other limit pairs in this
        /// region follow the same pattern.
        /// </summary>
        public bool DefinesProcessorLoadThreshold
        {
            get { return Policy.MaxProcessorLoadCheck.HasValue; }
            set { Policy.MaxProcessorLoadCheck = value ? 0 : (int?)null; }
        }
        /// <summary>
        /// Assigning null here also makes DefinesProcessorLoadThreshold read false, since both use
        /// MaxProcessorLoadCheck.
        /// </summary>
        public int? ProcessorLoadThreshold
        {
            get { return Policy.MaxProcessorLoadCheck; }
            set { Policy.MaxProcessorLoadCheck = value; }
        }

        public bool DefinesMemoryUsageThreshold
        {
            get { return Policy.MaxMemoryUsageCheck.HasValue; }
            set { Policy.MaxMemoryUsageCheck = value ? 0 : (int?)null; }
        }
        public int? MemoryUsageThreshold
        {
            get { return Policy.MaxMemoryUsageCheck; }
            set { Policy.MaxMemoryUsageCheck = value; }
        }

        public bool DefinesHardDiskUsageThreshold
        {
            get { return Policy.MaxHardDiskUsageCheck.HasValue; }
            set { Policy.MaxHardDiskUsageCheck = value ? 0 : (int?)null; }
        }
        public int? HardDiskUsageThreshold
        {
            get { return Policy.MaxHardDiskUsageCheck; }
            set { Policy.MaxHardDiskUsageCheck = value; }
        }

        public bool DefinesPageDensityThreshold
        {
            get { return Policy.MaxPageDensityCheck.HasValue; }
            set { Policy.MaxPageDensityCheck = value ? 0 : (int?)null; }
        }
        public int? PageDensityThreshold
        {
            get { return Policy.MaxPageDensityCheck; }
            set { Policy.MaxPageDensityCheck = value; }
        }

        public bool DefinesActiveJobCountThreshold
        {
            get { return Policy.MaxActiveJobCountCheck.HasValue; }
            set { Policy.MaxActiveJobCountCheck = value ? 0 : (int?)null; }
        }
        public int? ActiveJobCountThreshold
        {
            get { return Policy.MaxActiveJobCountCheck; }
            set { Policy.MaxActiveJobCountCheck = value; }
        }

        public bool DefinesActiveTransactionCountThreshold
        {
            get { return Policy.MaxActiveTransactionCountCheck.HasValue; }
            set { Policy.MaxActiveTransactionCountCheck = value ? 0 : (int?)null; }
        }
        public int? ActiveTransactionCountThreshold
        {
            get { return Policy.MaxActiveTransactionCountCheck; }
            set { Policy.MaxActiveTransactionCountCheck = value; }
        }

        public bool DefinesTransactionLogUsageThreshold
        {
            get { return Policy.MaxTransactionLogUsageCheck.HasValue; }
            set { Policy.MaxTransactionLogUsageCheck = value ? 0 : (int?)null; }
        }
        public int? TransactionLogUsageThreshold
        {
            get { return Policy.MaxTransactionLogUsageCheck; }
            set { Policy.MaxTransactionLogUsageCheck = value; }
        }

        /// <summary>
        /// Setting this to true replaces any existing MinPages with 0, so set the flag before the
        /// value.
        /// </summary>
        public bool DefinesMinPages
        {
            get { return Policy.MinPages.HasValue; }
            set { Policy.MinPages = value ? 0 : (int?)null; }
        }
        public int? MinPages
        {
            get { return Policy.MinPages; }
            set { Policy.MinPages = value; }
        }

        public bool DefinesMaxPages
        {
            get { return Policy.MaxPages.HasValue; }
            // Unlike most flags, turning this one on stores 10000000 rather than 0;
            // DefinesPercentOfIndexex likewise stores 100.
            set { Policy.MaxPages = value ? 10000000 : (int?)null; }
        }
        public int? MaxPages
        {
            get { return Policy.MaxPages; }
            set { Policy.MaxPages = value; }
        }
        public OrderOperation OrderOperation
        {
            get { return Policy.OrderOperation; }
            set { Policy.OrderOperation = value; }
        }
        public Sorting Sorting
        {
            get { return Policy.Sorting; }
            set { Policy.Sorting = value; }
        }
        public bool DefinesPercentOfIndexex
        {
            get { return Policy.PercentOfIndexes.HasValue; }
            set { Policy.PercentOfIndexes = value ? 100 : (int?)null; }
        }
        public int? PercentOfIndexex
        {
            get { return Policy.PercentOfIndexes; }
            set { Policy.PercentOfIndexes = value; }
        }
        public bool NeedReogranize
        {
            get { return Policy.NeedReorganize; }
            set { Policy.NeedReorganize = value; }
        }
        public bool NeedRebuild
        {
            get { return Policy.NeedRebuild; }
            set { Policy.NeedRebuild = value; }
        }
        #endregion

        #region Policy schedule
        private PolicyScheduleViewModel m_schedule;
        public PolicyScheduleViewModel Schedule
        {
            // Built lazily from Policy.Schedule and reused on later reads. While Policy.Schedule
            // is null this returns null and checks again on the next read.
            get
            {
                if (m_schedule == null && Policy.Schedule != null)
                    m_schedule = new PolicyScheduleViewModel(Policy.Schedule);
                return m_schedule;
            }
            set { m_schedule = value; }
        }
        #endregion

        #region Policy status

        public PolicyStatus CurrentStatus
        {
            get { return Policy.CurrentStatus; }
            set { Policy.CurrentStatus = value; }
        }

        public DateTimeOffset? LastRun
        {
            get { return Policy.LastRun; }
            set { Policy.LastRun = value; }
        }

        public DateTime? LastRunLocal
        {
            // Converts the stored offset time to the machine's local time zone; null stays null.
            get { return LastRun != null ? LastRun.Value.LocalDateTime : (DateTime?)null; }
        }

        public PolicyRunResult? LastRunResult
        {
            get { return Policy.LastRunResult; }
            set { Policy.LastRunResult = value; }
        }

        /// <summary>
        /// Info message of failure
        /// </summary>
        public string LastRunMessage
        {
            get { return Policy.LastRunMessage; }
            set { Policy.LastRunMessage = value; }
        }
        #endregion

        /// <summary>
        /// Zero minutes means no retry interval. Turning the flag on keeps a positive value or
        /// raises 0 to 1, so 15 stays 15 and 0 becomes 1. Turning it off stores 0. The
        /// cancel-interval and retry-attempt flags below use the same rule.
        /// </summary>
        public bool DefinesRetryInterval
        {
            get { return Policy.RetryPostponeMinutes > 0; }
            set { Policy.RetryPostponeMinutes = value ? Math.Max(Policy.RetryPostponeMinutes, 1) : 0; }
        }
        public TimeSpan RetryInterval
        {
            get { return TimeSpan.FromMinutes(Policy.RetryPostponeMinutes); }
            // Whole minutes only: a 90-second TimeSpan has TotalMinutes 1.5 and is stored as 1.
            // Anything under a minute becomes 0, which also makes DefinesRetryInterval false.
            set { Policy.RetryPostponeMinutes = (int)value.TotalMinutes; }
        }

        public bool DefinesCancelInterval
        {
            get { return Policy.CancelInterval > 0; }
            set { Policy.CancelInterval = value ? Math.Max(Policy.CancelInterval, 1) : 0; }
        }
        public TimeSpan CancelInterval
        {
            get { return TimeSpan.FromMinutes(Policy.CancelInterval); }
            set { Policy.CancelInterval = (int)value.TotalMinutes; }
        }

        public bool DefinesRetryAttempts
        {
            get { return Policy.MaxFailuresCount > 0; }
            set { Policy.MaxFailuresCount = value ? Math.Max(Policy.MaxFailuresCount, 1) : 0; }
        }
        public int RetryAttempts
        {
            get { return Policy.MaxFailuresCount; }
            set { Policy.MaxFailuresCount = value; }
        }

        public IEnumerable<SqlObjectPath> GetTargets()
        {
            // Deferred projection, so each enumeration builds new SqlObjectPath objects from the
            // Targets as they are at that moment.
            return Policy.Targets.Select(policyTarget => new SqlObjectPath(policyTarget));
        }

        public RebuildStat Rebuild
        {
            // The cast maps between the two enums by underlying number, so matching members must
            // share values.
            get { return (RebuildStat)Policy.RebuildStatus; }
            set { Policy.RebuildStatus = (IndexStatus)value; }
        }

        public string ScriptBefore
        {
            get { return Policy.ScriptBefore; }
            set { Policy.ScriptBefore = value; }
        }

        public string ScriptAfter
        {
            get { return Policy.ScriptAfter; }
            set { Policy.ScriptAfter = value; }
        }

        public int Maxdop
        {
            get { return Policy.Maxdop; }
            set { Policy.Maxdop = value; }
        }

        public int DelayOnLock
        {
            get { return Policy.DelayOnLock; }
            set { Policy.DelayOnLock = value; }
        }

        /// <summary>
        /// Makes Policy.Targets equal the given selection at index level. Index paths are kept as
        /// they are; any other object with Info is expanded into its indexes by IndexFetchHelper.
        /// Targets that compare Equal to an existing one are left in place, so unchanged entries
        /// are neither removed nor re-added. An empty selection removes every target.
        /// </summary>
        public async Task SetTargetsAsync(IEnumerable<SqlObjectPath> objects, CancellationToken cancellationToken)
        {
            var newTargets = new List<PolicyTarget>();
            // Every new target is linked to this policy both by navigation and by PolicyId before
            // it is collected.
            Action<SqlObjectPath> addIndex = path =>
            {
                var target = path.ToPolicyTarget();
                target.Policy = Policy;
                target.PolicyId = Id;
                newTargets.Add(target);
            };
            // All expansion finishes before Policy.Targets is touched, so an unsupported object or
            // a failed or cancelled fetch throws and leaves the targets unchanged.
            foreach (var path in objects)
            {
                if (path.IsIndex)
                    addIndex(path);
                else if (path.Info != null)
                    foreach (var indexPath in await IndexFetchHelper.FetchIndexObjectListAsync(path.Info, cancellationToken))
                        addIndex(indexPath);
                else
                    throw new NotSupportedException("Not supported sql object info");
            }
            foreach (var newTarget in newTargets)
            {
                // Checking against the live collection right after each add also keeps duplicates
                // within newTargets from being added twice.
                if (!Policy.Targets.Any(existingTarget => existingTarget.Equals(newTarget)))
                    Policy.Targets.Add(newTarget);
            }
            // Iterates a snapshot because removing from Policy.Targets while enumerating it would
            // throw.
            foreach (var existingTarget in Policy.Targets.ToArray())
            {
                if (!newTargets.Any(newTarget => existingTarget.Equals(newTarget)))
                    Policy.Targets.Remove(existingTarget);
            }
        }

        /// <summary>
        /// Reads only the stored status, deletes the row, saves, and only then tells the management
        /// service about the deletion.
        /// </summary>
        public async Task DeleteAsync()
        {
            using (var db = m_dataContextFactory.Create())
            {
                var status = await db.Policies.Where(p => p.Id == Id).Select(p => p.CurrentStatus).SingleOrDefaultAsync();
                // Deletion is refused while the stored status is anything other than Idle; the
                // error is logged and thrown as a DataValidationException with nothing removed.
                if (status != PolicyStatus.Idle)
                {
                    Logger.Error(Properties.Resources.PolicyIsCurrentlyBeingExecuted);
                    throw new DataValidationException(Properties.Resources.PolicyIsCurrentlyBeingExecuted);
                }
                db.Policies.RemoveById(Id);
                await db.SaveChangesAsync();
            }

            // The service is notified only after the save succeeded; if the save throws, the
            // service is not told.
            using (var ms = m_managementServiceFactory.Create())
                await ms.NotifyPolicyDeletedAsync(Id);
        }

        public async Task EnableAsync()
        {
            using (var db = m_dataContextFactory.Create())
            {
                // Reloads the policy in this context so the change is tracked and saved; a missing
                // row is logged and thrown as a validation error.
                var policy = await db.Policies.FindAsync(Id);
                if (policy == null)
                {
                    Logger.Error(Properties.Resources.PolicyNotFound);
                    throw new DataValidationException(Properties.Resources.PolicyNotFound);
                }

                // Policy is swapped to the tracked entity so the Enabled setter writes to the
                // object that SaveChangesAsync persists. From here on this view model shows the
                // reloaded data.
                Policy = policy;
                Enabled = true;
                await db.SaveChangesAsync();
                OnPropertyChanged("EnableAsync");
            }

            using (var ms = m_managementServiceFactory.Create())
                await ms.NotifyPolicyUpdatedAsync(Id);
        }

        public async Task DisableAsync()
        {
            using (var db = m_dataContextFactory.Create())
            {
                var policy = await db.Policies.FindAsync(Id);
                if (policy == null)
                {
                    Logger.Error(Properties.Resources.PolicyNotFound);
                    throw new DataValidationException(Properties.Resources.PolicyNotFound);
                }

                Policy = policy;
                Enabled = false;
                // Disabling also resets the stored status to Idle.
                policy.CurrentStatus = PolicyStatus.Idle;
                await db.SaveChangesAsync();
                OnPropertyChanged("DisableAsync");
            }

            using (var ms = m_managementServiceFactory.Create())
                await ms.NotifyPolicyUpdatedAsync(Id);
        }

        public async Task RunAsync()
        {
            using (var db = m_dataContextFactory.Create())
            {
                var policy = await db.Policies.FindAsync(Id);
                if (policy == null)
                {
                    Logger.Error(Properties.Resources.PolicyNotFound);
                    throw new DataValidationException(Properties.Resources.PolicyNotFound);
                }

                Policy = policy;
                // Both checks use the freshly loaded values, not what the UI last displayed.
                if (!Enabled)
                {
                    Logger.Error(Properties.Resources.PolicyIsDisabled);
                    throw new DataValidationException(Properties.Resources.PolicyIsDisabled);
                }
                if (CurrentStatus != PolicyStatus.Idle)
                {
                    Logger.Error(Properties.Resources.PolicyIsCurrentlyRunning);
                    throw new DataValidationException(Properties.Resources.PolicyIsCurrentlyRunning);
                }

                // The service is asked to run the policy before anything is saved, so if that call
                // throws, the stored status stays unchanged.
                using (var ms = m_managementServiceFactory.Create())
                    await ms.RunPolicyAsync(Id);

                CurrentStatus = PolicyStatus.IsRunning;
                policy.CurrentStatus = CurrentStatus;

                LastRunResult = PolicyRunResult.UserCancelled;
                policy.LastRunResult = LastRunResult;

                LastRunMessage = null;
                policy.LastRunResult = null;

                // Saved with CancellationToken.None after the service call, so once the run has
                // been requested, the status change is written without cancellation.
                await db.SaveChangesAsync
                (
                    CancellationToken.None
                );

                OnPropertyChanged("RunAsync");
            }
        }
    }
}
