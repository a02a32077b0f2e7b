/*
 * Runs one index-maintenance policy end to end. ExecuteAsync loads and validates the policy, then
 * analyses each of its targets. It orders them by fragmentation, size or pages, keeps a percentage
 * of them, and hands that list to ExecutePolicyTargetAsync, which rebuilds or reorganizes indexes
 * server by server over one or more passes while CheckResourcesAsync gates each server on load
 * limits. CheckForLockedObjects can end a run early with a PolicyDelayException when target
 * databases hold locks. The outcome is written to the policy, the service log and the parent
 * activity, saved, and then mailed by SendNotificationsAsync. Instance fields carry the pass
 * count, collected error text, resource-check lines and finished-target count between these
 * methods, and ExecuteAsync resets only the pass count and error text at its start.
 */
using SelsaRen.Common.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using Database = SelsaRen.Defrag.Shared.Data.Database;
using System.Data.Entity.Core;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.Shared.Extensions;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Policy executor whose run state lives in instance fields shared by ExecuteAsync and every
    /// helper it calls.
    /// </summary>
    public class PolicyExecutors : IPolicyExecutor
    {
        /// <summary>
        /// Supplies a fresh data context to ExecuteAsync, CheckForLockedObjects and
        /// SendNotificationsAsync, and each of them disposes its own.
        /// </summary>
        readonly IDataContextFactory m_dataContextFactory;
        /// <summary>
        /// Analyses indexes, lists them and performs the rebuild or reorganize operation for a
        /// policy.
        /// </summary>
        readonly IIndexManager m_indexManager;
        /// <summary>
        /// Reads server load figures and transaction log usage, and runs the policy's before and
        /// after scripts on a server.
        /// </summary>
        readonly IEnvironmentResourcesProvider m_environmentResourcesProvider;
        readonly ISmtpClientFactory m_smtpClientFactory;
        /// <summary>
        /// Queried for database lock counts by CheckForLockedObjects; only the two-argument
        /// constructor assigns it.
        /// </summary>
        readonly ISqlService m_sqlService;
        /// <summary>
        /// Creates and updates the parent activity of a run and one child activity for each index
        /// operation.
        /// </summary>
        readonly ActivityFactory ActivityFactory;

        /// <summary>
        /// Number of targets finished by the last call of ExecutePolicyTargetAsync. ExecuteAsync
        /// compares it with the number of selected targets to decide on success, and it keeps its
        /// earlier value when that call is skipped.
        /// </summary>
        int finishedIndexes = 0;
        /// <summary>
        /// One text per pass and server whose resource check failed, added without duplicates and
        /// placed into Warning and Cancelled mails. ExecuteAsync does not reset it, so texts from
        /// earlier runs of the same instance remain in later mails.
        /// </summary>
        List<string> resourcesCheck = new List<string>();
        Index index = new Index();

        /// <summary>
        /// Number of completed passes in ExecutePolicyTargetAsync; it appears in resource-check
        /// texts and, when above one, in the success mail body.
        /// </summary>
        int attempt = 0;
        /// <summary>
        /// Error text collected while analysing targets, appended to the warning text of the run
        /// and to Warning and Cancelled mails.
        /// </summary>
        string message = "";
        /// <summary>
        /// Builds the default collaborators from the SQL service, with each IndexManager tagged as
        /// policy-initiated.
        /// </summary>
        public PolicyExecutors(IDataContextFactory dataContextFactory, ISqlService sqlService) :
            this(dataContextFactory, new IndexManager(dataContextFactory, sqlService) { ActivityInitiator = ActivityInitiator.Policy }, new EnvironmentResourcesProvider(sqlService), new SmtpClientFactory())
        {
            // Runs after the chained constructor, so this ActivityFactory, built over a separate
            // IndexManager, replaces the one the chained constructor created.
            ActivityFactory = new ActivityFactory(dataContextFactory, new IndexManager(dataContextFactory, sqlService) { ActivityInitiator = ActivityInitiator.Policy });
            m_sqlService = sqlService;
        }

        /// <summary>
        /// Takes every collaborator except the SQL service, so on this path m_sqlService stays
        /// unassigned.
        /// </summary>
        public PolicyExecutors(IDataContextFactory dataContextFactory, IIndexManager indexManager, IEnvironmentResourcesProvider environmentResourcesProvider, ISmtpClientFactory smtpClientFactory)
        {
            m_dataContextFactory = dataContextFactory;
            m_indexManager = indexManager;
            m_environmentResourcesProvider = environmentResourcesProvider;
            m_smtpClientFactory = smtpClientFactory;
            ActivityFactory = new ActivityFactory(dataContextFactory, indexManager);
        }


        /// <summary>
        /// Runs the policy with the given id and records its outcome on the policy row in the inner
        /// finally block. Cancellation and a remaining delay are rethrown only after notifications
        /// go out, and an EntityException raised anywhere in the body is logged and swallowed.
        /// </summary>
        public async Task ExecuteAsync(int policyId, CancellationToken cancellationToken)
        {
            // Resets the per-run error text and pass count; resourcesCheck and finishedIndexes
            // keep their values.
            message = "";
            attempt = 0;
            // Last resource-check text returned by ExecutePolicyTargetAsync. A non-empty value
            // means the last server checked failed its limits, and this shapes the Cancelled and
            // Warning messages.
            string awaitedResources = "";
            using (var db = m_dataContextFactory.Create())
            {
                // Created before the try so that every outcome branch below can update it.
                var parentActivity = await ActivityFactory.CreateParentActivity();

                try
                {
                    // Schedule is loaded with the policy because the delay handling in finally
                    // calls GetNextRun on it.
                    var policy = await db.Policies
                        .Include(p => p.Schedule)
                        .SingleOrDefaultAsync(p => p.Id == policyId, cancellationToken);


                    // LastRun is stamped before validation so that a failed validation still
                    // stores it through the SaveChanges inside ValidatePolicy.
                    if (policy != null)
                    {
                        policy.LastRun = DateTimeOffset.UtcNow;
                    }
                    // Throws for a missing, disabled or target-less policy after recording the
                    // failure, so policy is non-null from here on.
                    ValidatePolicy(db, policy);

                    #region Insert first alert

                    // Only queued here; it is written by the next save.
                    db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyStarted, policy.Name), policy.Name, "", ServiceLogEntryLevel.Info));

                    #endregion

                    // Collects the distinct server names from every PolicyTargets row, not only
                    // this policy's rows. A server holding none of this policy's targets yields an
                    // empty list below and adds nothing.
                    List<string> serverList = new List<string>();

                    foreach (PolicyTarget policyTarget in db.PolicyTargets.ToList())
                    {
                        if (!serverList.Contains(policyTarget.ServerName))
                        {
                            serverList.Add(policyTarget.ServerName);
                        }
                    }

                    // Count of all targets of this policy. A run can be reported as Success only
                    // when every one of them was analysed.
                    int totalNumberOfIndexes = db.PolicyTargets.Where(x => x.PolicyId == policyId).Count();
                    List<PolicyTarget> orderdList = new List<PolicyTarget>();
                    List<PolicyTarget> policyTargetsPerServer;

                    foreach (string server in serverList)
                    {
                        // Each target is analysed here only to read its current figures for
                        // ordering; ExecutePolicyTargetAsync later makes the maintenance decision
                        // from a fresh analysis.
                        policyTargetsPerServer = db.PolicyTargets.Where(x => x.ServerName == server && x.PolicyId == policyId).ToList();
                        foreach (var policyTarget in policyTargetsPerServer)
                        {
                            try
                            {
                                var indexAnalysisResults = (await m_indexManager.AnalyzeAsync(new IndexId(policyTarget), policy.ScanDensity, cancellationToken));
                                var targetIndex = indexAnalysisResults.LastOrDefault();
                                policyTarget.Fragment = targetIndex.Fragmentation;
                                policyTarget.Pages = targetIndex.Pages;
                                policyTarget.IndexSize = targetIndex.IndexSize;
                                // Only targets analysed without error enter the ordering, so
                                // orderdList can be shorter than totalNumberOfIndexes.
                                orderdList.Add(policyTarget);
                            }
                            catch (Exception e)
                            {
                                // Any analysis error downgrades the run to Warning and keeps the
                                // target out of the ordering.
                                policy.LastRunMessage = e.Message;
                                // Timeout and connection errors end this server's loop after a
                                // two-second blocking pause, so the server's remaining targets are
                                // neither analysed nor run. Their text is appended after a dash
                                // each time, even when repeated.
                                if (e.Message.Contains("Timeout expired")
                                    || e.Message.Contains("Connection to server"))
                                {
                                    policy.LastRunResult = PolicyRunResult.Warning;
                                    Thread.Sleep(2000);
                                    message += "-" + e.Message;
                                    break;
                                }
                                else
                                {
                                    policy.LastRunResult = PolicyRunResult.Warning;
                                    #region Insert failure policy alert

                                    // Other errors skip only this target, and an identical message
                                    // is appended only once.
                                    if (!message.Contains(e.Message))
                                    {
                                        message += e.Message;

                                    }

                                    #endregion
                                }
                            }
                        }
                        // Saves the analysis figures written to this server's targets before
                        // moving to the next server.
                        db.SaveChanges();

                    }

                    //Sorting
                    if (policy.Sorting == Sorting.Descending)
                    {
                        // Orders by fragmentation, index size or page count, with pages used for
                        // any other OrderOperation value. Descending puts the largest value first,
                        // and every other Sorting value puts the smallest first.
                        if (policy.OrderOperation == OrderOperation.Fragmentation)
                        {
                            orderdList = orderdList.OrderByDescending(order => order.Fragment).ThenBy(order => order.Fragment).ToList();
                        }
                        else if (policy.OrderOperation == OrderOperation.Size)
                        {
                            orderdList = orderdList.OrderByDescending(order => order.IndexSize).ThenBy(order => order.IndexSize).ToList();
                        }
                        else // Order by Pages
                        {
                            orderdList = orderdList.OrderByDescending(order => order.Pages).ThenBy(order => order.Pages).ToList();
                        }
                    }
                    else
                    {
                        if (policy.OrderOperation == OrderOperation.Fragmentation)
                        {
                            orderdList =  orderdList.OrderBy(order => order.Fragment).ThenBy(order => order.Fragment).ToList();
                        }
                        else if (policy.OrderOperation == OrderOperation.Size)
                        {
                            orderdList = orderdList.OrderBy(order => order.IndexSize).ThenBy(order => order.IndexSize).ToList();
                        }
                        else // Order by Pages
                        {
                            orderdList = orderdList.OrderBy(order => order.Pages).ThenBy(order => order.Pages).ToList();
                        }
                    }

                    //Percent of indexes - PolicyTargets to Defrag
                    int countIndexNum = orderdList.Count();

                    // Without a percentage, every analysed target is kept.
                    int convert = 100;
                    if (policy.PercentOfIndexes != null)
                    {
                        convert = Convert.ToInt16(policy.PercentOfIndexes);
                    }


                    // Integer division rounds down, and at least one target is selected. For
                    // example, 7 targets at 30% give 210 / 100 = 2, while 3 targets at 10% give 0,
                    // which is raised to 1.
                    int numberForTake = (countIndexNum * convert / 100);
                    if (numberForTake == 0)
                    {
                        numberForTake = 1;
                    }
                    // ExecutePolicyTargetAsync removes targets from finalList as they finish, so
                    // after that call its Count is the number of selected targets still undone.
                    List<PolicyTarget> finalList = orderdList.Take(numberForTake).ToList();

                    try
                    {
                        // Stores the queued start entry and the analysis state before the
                        // long-running work begins.
                        await db.SaveChangesAsync(cancellationToken);

                        var exceptions = new ConcurrentQueue<Exception>();

                        await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Working);
                        // The lock check runs only when a delay is configured. Any lock raises
                        // PolicyDelayException, which the Delay catch and the schedule check in
                        // finally handle.
                        if (policy.DelayOnLock > 0)
                        {
                            await CheckForLockedObjects(policy, finalList, cancellationToken);
                        }

                        try
                        {
                            // ExecutePolicyTargetAsync reads the policy from finalList[0].
                            // finalList is non-empty whenever orderdList is, because at least one
                            // target is taken.
                            if (orderdList.Count() > 0)
                            {
                                awaitedResources = await ExecutePolicyTargetAsync(db, finalList, cancellationToken, parentActivity);
                            }
                            else
                            {
                                #region Failure target deleted

                                // Reached when no target could be analysed; the run is reported as
                                // Failure with whatever LastRunMessage the analysis errors left.
                                policy.LastRunResult = PolicyRunResult.Failure;
                                #endregion
                            }
                            // Success needs every selected target finished, no expiry, and every
                            // policy target analysed. For example, 10 targets with one failed
                            // analysis never count as Success, even when the other 9 all finish.
                            if (numberForTake == finishedIndexes)
                            {
                                if (policy.LastRunResult != PolicyRunResult.Skipped && orderdList.Count() == totalNumberOfIndexes)
                                {
                                    policy.LastRunResult = PolicyRunResult.Success;
                                    #region Insert success alert

                                    db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicySuccessAlert, policy.Name), policy.Name, "", ServiceLogEntryLevel.Info));
                                    #endregion

                                    await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Success);
                                }
                            }
                            // Skipped is set by ExecutePolicyTargetAsync when the cancel interval
                            // runs out.
                            if (policy.LastRunResult == PolicyRunResult.Skipped)
                            {
                                db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyExpired, policy.Name), policy.Name, "Expired", ServiceLogEntryLevel.Expired));
                                await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Cancel, "Time expired - Policy has been canceled");
                            }
                        }
                        catch (Exception e) when (!(e is OperationCanceledException))
                        {
                            // Errors other than cancellation, such as ItemNotFoundException for a
                            // missing server, are queued for the AggregateException path.
                            // Cancellation passes through to its own catch.
                            exceptions.Enqueue(e);
                        }

                        // Throws when an error was queued or no selected target finished. The next
                        // check throws for any result other than Success or Skipped, so the catch
                        // below can receive an AggregateException with no inner exceptions at all.
                        if (exceptions.Count > 0 || finalList.Count == numberForTake)
                        {
                            throw new AggregateException(exceptions);
                        }

                        if (policy.LastRunResult != PolicyRunResult.Success && policy.LastRunResult != PolicyRunResult.Skipped)
                        {
                            throw new AggregateException(exceptions);
                        }
                    }
                    catch (PolicyDelayException ex)
                    {
                        // The message comes from CheckForLockedObjects and names the locked
                        // databases. The finally block then checks that a retry fits before the
                        // next scheduled run.
                        policy.LastRunResult = PolicyRunResult.Delay;
                        policy.LastRunMessage = ex.Message;
                        policy.CurrentStatus = PolicyStatus.Finished;

                        #region Insert delay policy alert
                        db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyDelay, policy.Name), policy.Name, ex.Message, ServiceLogEntryLevel.Warning));
                        #endregion

                        await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Warning, ex.Message);

                    }
                    catch (AggregateException ex)
                    {
                        // The queue holds at most one exception, so this branch runs when one
                        // error was caught and exactly one selected target is still undone, for
                        // example a single selected target whose server row is missing.
                        if (ex.InnerExceptions.Count == finalList.Count && finalList.Count != 0)
                        {
                            policy.LastRunResult = PolicyRunResult.Failure;
                            #region Insert failed alert

                            db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyFailure, policy.Name), policy.Name, ex.Message, ServiceLogEntryLevel.Error));

                            #endregion

                            await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, ex.Message);
                            policy.CurrentStatus = PolicyStatus.Finished;
                        }
                        else
                        {
                            // Failure here is set by the empty-ordering branch. LastRunResult is
                            // loaded with the policy and is not reset, so a value stored by an
                            // earlier run can also arrive here; it is logged at the Expired level
                            // with the existing LastRunMessage.
                            if (policy.LastRunResult == PolicyRunResult.Failure)
                            {
                                db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyFailure, policy.Name), policy.Name, policy.LastRunMessage, ServiceLogEntryLevel.Expired));

                                await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, policy.LastRunMessage);
                                policy.CurrentStatus = PolicyStatus.Finished;
                            }
                            else
                            {
                                // Applies when there is no queued error, no expiry, and no
                                // selected target finished. This covers passes held back by failed
                                // resource limits as well as passes where every operation failed
                                // inside its own catch. Both are reported as Cancelled, with the
                                // last failed resource text appended.
                                if (ex.InnerExceptions.Count == 0 && policy.LastRunResult != PolicyRunResult.Skipped && finalList.Count == numberForTake)
                                {
                                    policy.LastRunResult = PolicyRunResult.Cancelled;
                                    policy.LastRunMessage = Properties.Resources.ResourcesCheckFailed + awaitedResources;

                                    #region Insert cancalled alert

                                    db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyCancelled, policy.Name), policy.Name, "The policy has been canceled", ServiceLogEntryLevel.Cancel));

                                    #endregion

                                    await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Cancel, "The policy has been canceled");
                                    policy.CurrentStatus = PolicyStatus.Finished;
                                }
                                else
                                {
                                    // Partial completion or queued errors become Warning. For
                                    // example, with 5 targets selected, 2 left undone and no
                                    // queued error, the text is formatted from the name, 2 and 0,
                                    // followed by the resource note and the collected analysis
                                    // messages.
                                    if (policy.LastRunResult != PolicyRunResult.Skipped)
                                    {
                                        string reasyResources = "";
                                        policy.LastRunResult = PolicyRunResult.Warning;
                                        if (awaitedResources != "")
                                        {
                                            reasyResources = " - resources check failed";
                                        }
                                        // The dash and the collected error text are appended even
                                        // when that text is empty.
                                        reasyResources = reasyResources + "-" + message;

                                        string warningsAlert = string.Format(Properties.Resources.PolicyWarningsAlert, policy.Name, finalList.Count, ex.InnerExceptions.Count, string.Empty);
                                        policy.LastRunMessage = warningsAlert + reasyResources;

                                        #region Insert warning alert

                                        db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(warningsAlert, policy.Name, ex.Message + reasyResources, ServiceLogEntryLevel.Warning));

                                        #endregion

                                        await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Warning, ex.Message + reasyResources);
                                        policy.CurrentStatus = PolicyStatus.Finished;
                                    }
                                }
                            }
                        }



                        SetPolicyExceptionMessage(policy, ex);
                        // Every path through this catch ends with the policy Finished, whichever
                        // branch ran.
                        policy.CurrentStatus = PolicyStatus.Finished;
                    }
                    catch (OperationCanceledException ex)
                    {
                        // Cancellation from the token lands here, including cancellation raised
                        // inside the lock check or the target loop.
                        policy.LastRunResult = PolicyRunResult.Cancelled;
                        #region Insert canceled alert

                        db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyCancelled, policy.Name), policy.Name, ex.Message, ServiceLogEntryLevel.Cancel));
                        #endregion
                        await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Cancel, ex.Message);
                        policy.CurrentStatus = PolicyStatus.Finished;
                    }
                    catch (Exception ex)
                    {
                        // Anything else, such as a failed save or lock query, is recorded as a
                        // plain Failure carrying the exception text.
                        policy.LastRunResult = PolicyRunResult.Failure;
                        policy.LastRunMessage = ex.Message;

                        #region Insert failed alert
                        db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyFailure, policy.Name), policy.Name, ex.Message, ServiceLogEntryLevel.Error));
                        #endregion

                        await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, ex.Message);

                        policy.CurrentStatus = PolicyStatus.Finished;
                    }
                    finally
                    {
                        // Whatever path was taken, the policy is saved as Finished.
                        if (policy.CurrentStatus != PolicyStatus.Finished)
                        {
                            policy.CurrentStatus = PolicyStatus.Finished;

                        }

                        // A delay is kept only if retrying after DelayOnLock minutes still comes
                        // before the next scheduled run. For example, DelayOnLock 15 with the next
                        // run 10 minutes away puts cd past next, so the run becomes a Failure with
                        // CannotDelayPolicy.
                        if (policy.LastRunResult == PolicyRunResult.Delay)
                        {
                            DateTimeOffset cd = DateTimeOffset.Now;
                            // The next run is computed from the current time, before the delay is
                            // added to cd.
                            DateTimeOffset? next = policy.Schedule.GetNextRun(cd);
                            cd += new TimeSpan(0, policy.DelayOnLock, 0);

                            if (next == null)
                            {
                                policy.LastRunResult = PolicyRunResult.Failure;
                                #region Insert failed alert
                                // This local copy keeps the delay reason for the activity text
                                // while LastRunMessage is replaced.
                                string message = policy.LastRunMessage;
                                policy.LastRunMessage = Properties.Resources.NoScheduleToRun;
                                db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyFailure, policy.Name), policy.Name, Properties.Resources.NoScheduleToRun, ServiceLogEntryLevel.Error));
                                #endregion
                                await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, message + " " + Properties.Resources.NoScheduleToRun);
                                policy.CurrentStatus = PolicyStatus.Finished;
                            }
                            else if (cd > next)
                            {
                                policy.LastRunResult = PolicyRunResult.Failure;
                                policy.LastRunMessage = Properties.Resources.CannotDelayPolicy;
                                #region Insert failed alert

                                db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyFailure, policy.Name), policy.Name, Properties.Resources.CannotDelayPolicy, ServiceLogEntryLevel.Error));
                                #endregion
                                await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, Properties.Resources.CannotDelayPolicy);
                                policy.CurrentStatus = PolicyStatus.Finished;
                            }
                        }


                        // Persists the outcome before mailing, because SendNotificationsAsync
                        // reads its settings through its own context.
                        db.SaveChanges();
                        Thread.Sleep(2000);
                        // Cancelled and Skipped runs are mailed with CancellationToken.None, so a
                        // token that is already cancelled cannot stop their notification.
                        if (policy.LastRunResult == PolicyRunResult.Cancelled || policy.LastRunResult == PolicyRunResult.Skipped)
                        {
                            await SendNotificationsAsync(policy, CancellationToken.None);
                        }
                        else
                        {
                            await SendNotificationsAsync(policy, cancellationToken);
                        }

                        // Cancellation is rethrown only after the outcome has been saved and
                        // mailed.
                        cancellationToken.ThrowIfCancellationRequested();

                        // A delay that passed the schedule check leaves as PolicyDelayException,
                        // so the caller sees the run as delayed.
                        if (policy.LastRunResult == PolicyRunResult.Delay)
                        {
                            throw new PolicyDelayException("");
                        }
                    }
                }
                catch (EntityException ex)
                {
                    // An EntityException from the body or from the finally block is logged and not
                    // rethrown.
                    Logger.Error(ex.ToString());
                }
            } // using dataContext
        }

        /// <summary>
        /// Sums the lock counts of every distinct database behind the selected targets and throws
        /// PolicyDelayException naming the locked ones when the sum is non-zero, so reaching the
        /// return always yields false.
        /// </summary>
        async Task<bool> CheckForLockedObjects(Policy policy, List<PolicyTarget> finalList, CancellationToken cancellationToken)
        {
            List<Database> databases = new List<Database>();
            int locks = 0;
            string lockedDatabases = "";
            var servers = finalList.Select(i => i.ServerName).ToList().Distinct();

            using (var db = m_dataContextFactory.Create())
            {

                foreach (var server in servers)
                {
                    foreach (var databaseId in finalList.Where(i => i.ServerName == server).Select(i => i.DatabaseSqlId).Distinct())
                    {
                        // Targets whose database row is not found are skipped without error, and a
                        // database reached through several targets is queried once.
                        var database = db.Databases.Where(i => i.SqlId == databaseId && i.Server.Name == server).FirstOrDefault();
                        if (database != null && !databases.Contains(database))
                        {
                            databases.Add(database);
                        }

                    }
                }

                foreach (var database in databases)
                {
                    // For example, three databases with 0, 3 and 0 locks give a sum of 3 and a
                    // message naming only the second database.
                    int dbLocks = await m_sqlService.GetDatabaseLocks(database, cancellationToken);
                    if (dbLocks != 0)
                    {
                        lockedDatabases += string.Format(Properties.Resources.DatabaseOnServerLocked, database.Name, database.Server.Name);
                    }
                    locks += dbLocks;
                }


                if (!string.IsNullOrEmpty(lockedDatabases))
                {
                    // Cuts the last two characters from the joined text before it becomes the
                    // exception message.
                    lockedDatabases = lockedDatabases.Remove(lockedDatabases.Length - 2);
                }
                if (locks != 0)
                {
                    throw new PolicyDelayException(lockedDatabases);
                }
            }
            return locks != 0;
        }
        /// <summary>
        /// Checks, in this order, that the policy exists, is enabled and has targets. On the first
        /// failure it logs, records the failure on the policy when there is one, adds a service log
        /// entry, saves and rethrows the same exception.
        /// </summary>
        void ValidatePolicy(IDataContext db, Policy policy)
        {
            try
            {
                if (policy == null)
                {
                    throw new PolicyValidationException(Properties.Resources.PolicyNotFound);
                }
                if (!policy.Enabled)
                {
                    throw new PolicyValidationException(Properties.Resources.PolicyDisabled);
                }
                if (policy.Targets.Count == 0)
                {
                    throw new PolicyValidationException(Properties.Resources.PolicyHasNoTargets);
                }
            }
            catch (PolicyValidationException ex)
            {
                Logger.Error(ex.Message);
                #region Insert failed alert

                if (policy != null)
                {
                    policy.LastRunResult = PolicyRunResult.Failure;
                    policy.LastRunMessage = string.Format(Properties.Resources.PolicyValidationFailed, ex.Message);
                    db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(string.Format(Properties.Resources.PolicyValidationFailedAlert, policy.Name), policy.Name, ex.Message, ServiceLogEntryLevel.Error));
                }
                else
                {
                    db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Properties.Resources.PolicyValidationFailed, string.Empty, ex.Message, ServiceLogEntryLevel.Error));
                }

                #endregion
                // Saves here because the rethrow skips every save in the try block of
                // ExecuteAsync; this also stores the LastRun stamp set there.
                db.SaveChanges();
                throw;
            }
        }

        /// <summary>
        /// With more than one inner exception, any ItemNotFoundException wins with a fixed text,
        /// then the first AgentConnectionException's own message, and otherwise the formatted
        /// aggregate text. With one or no inner exception, LastRunMessage is left unchanged.
        /// </summary>
        void SetPolicyExceptionMessage(Policy policy, AggregateException ex)
        {
            if (ex.InnerExceptions.Count > 1)
            {
                bool hasNotFoundExceptions = ex.InnerExceptions.Any(e => e is ItemNotFoundException);
                Exception connectionException = ex.InnerExceptions.FirstOrDefault(e => e is AgentConnectionException);

                if (hasNotFoundExceptions)
                {
                    policy.LastRunMessage = Properties.Resources.SomePolicyTargetsNotFound;
                }
                else if (connectionException != null)
                {
                    policy.LastRunMessage = connectionException.Message;
                }
                else
                {
                    policy.LastRunMessage = string.Format(Properties.Resources.AggregateExceptionMessage, ex.Message);
                }
            }
        }


        /// <summary>
        /// Works through the selected targets in passes. Each pass visits the remaining servers,
        /// checks resources, runs the before script, operates on each pending target of that server
        /// and runs the after script, removing finished targets from finalList. Passes repeat until
        /// nothing is left, the pass limit is reached or the cancel interval runs out, and the last
        /// resource-check text is returned.
        /// </summary>
        async Task<string> ExecutePolicyTargetAsync(IDataContext db, List<PolicyTarget> finalList, CancellationToken cancellationToken, Activity parentActivity)
        {
            string awaitedResources = "";
            // All targets share one policy, which is read from the first; the caller passes a
            // non-empty list.
            var policy = finalList[0].Policy;

            bool needToCheckResources = policy.MaxProcessorLoadCheck != null ||
                                        policy.MaxMemoryUsageCheck != null ||
                                        policy.MaxHardDiskUsageCheck != null ||
                                        policy.MaxTransactionLogUsageCheck != null ||
                                        policy.MaxActiveJobCountCheck != null ||
                                        policy.MaxActiveTransactionCountCheck != null;
            // Retries happen only with resource checks enabled; without them a single pass is
            // made.
            int maxFailuresCount = needToCheckResources ? finalList[0].Policy.MaxFailuresCount : 1;

            List<PolicyTarget> finishedIndecies = new List<PolicyTarget>();
            List<string> serversName = new List<string>();


            foreach (var target in finalList)
            {
                if (!serversName.Contains(target.ServerName))
                {
                    serversName.Add(target.ServerName);
                }
            }

            do
            {
                // A copy is iterated because finished targets are removed from finalList inside
                // the loop.
                var targetsForFinish = new List<PolicyTarget>(finalList);

                var cancelInterval = policy.CancelInterval;
                // A zero interval means no limit, taken as Int32.MaxValue minutes. The deadline is
                // recomputed at the start of every pass, so it counts from the start of that pass.
                cancelInterval = cancelInterval == 0 ? Int32.MaxValue : cancelInterval;
                var timeForCancel = DateTime.Now + TimeSpan.FromMinutes(cancelInterval);

                List<string> finishedServers = new List<string>();

                #region Foreach Server
                foreach (var serverName in serversName)
                {
                    bool beforeScriptExecuted = false;
                    bool afterScrtptExecuted = false;
                    // Null when no server row has this name; the target loop then throws
                    // ItemNotFoundException.
                    var server = await db.Servers.FirstOrDefaultAsync(s => s.Name == serverName, cancellationToken);

                    if (needToCheckResources)
                    {
                        try
                        {
                            awaitedResources = await CheckResourcesAsync(db, policy, server, cancellationToken);
                        }
                        catch (Exception)
                        {
                            // Any failure of the resource query becomes ItemNotFoundException with
                            // the server-not-found text, which ends the whole call and is queued
                            // by ExecuteAsync.
                            throw new ItemNotFoundException(Properties.Resources.ServerNotFound);
                        }

                        if (!string.IsNullOrEmpty(awaitedResources))
                        {
                            // Cuts the last two characters from the concatenated resource texts
                            // before building the message.
                            awaitedResources = awaitedResources.Remove(awaitedResources.Length - 2);
                            // The first pass reads "Attempt - 1", because attempt counts completed
                            // passes from zero; this local message hides the field of the same
                            // name.
                            var message = $"Attempt - {attempt + 1}" + " - Server - " + serverName + " - Resources check failed for : " + awaitedResources;

                            if (!resourcesCheck.Contains(message))
                            {
                                resourcesCheck.Add(message);
                            }
                            // The server is skipped for this pass and tried again on the next one.
                            // Delay and Delayed are saved now so that they show while the run
                            // waits.
                            policy.LastRunResult = PolicyRunResult.Delay;
                            policy.CurrentStatus = PolicyStatus.Delayed;
                            policy.LastRunMessage = "Delay - " + Properties.Resources.ResourcesCheckFailed + awaitedResources;
                            await db.SaveChangesAsync(cancellationToken);
                        }
                        else
                        {
                            policy.CurrentStatus = PolicyStatus.Running;
                        }
                    }

                    // Runs when the last check passed or when no limits are set.
                    if (string.IsNullOrEmpty(awaitedResources) || !needToCheckResources)
                    {
                        // Execute Before script
                        if (!string.IsNullOrEmpty(policy.ScriptBefore) && !beforeScriptExecuted)
                        {

                            // The before script runs once per server per pass, and only after the
                            // server passed its resource check.
                            await m_environmentResourcesProvider.ExecuteScript(server, policy.ScriptBefore, cancellationToken);
                            beforeScriptExecuted = true;
                        }


                        #region Foreach targets
                        foreach (var item in targetsForFinish)
                        {
                            // Cancellation is checked before every target, including targets of
                            // other servers that this pass skips.
                            cancellationToken.ThrowIfCancellationRequested();
                            string currentTargetServer = item.ServerName;

                            if (server != null && currentTargetServer == serverName)
                            {

                                IndexAnalysisResult[] indexes = await m_indexManager.AnalyzeAsync(new IndexId(item), policy.ScanDensity, cancellationToken);
                                // The first analysis result drives the decision here, while the
                                // ordering step used the last one.
                                IndexAnalysisResult targetIndex = indexes.FirstOrDefault();

                                var indexesList = await m_indexManager.GetIndexesListAsync(targetIndex.IndexId, cancellationToken, policy.ScanDensity);

                                // This local index, which hides the field, starts as the first
                                // listed index and is replaced by the state each operation
                                // returns.
                                Shared.Data.Index index = indexesList.FirstOrDefault();

                                var maxPages = policy.MaxPages ?? int.MaxValue;
                                var minPages = policy.MinPages ?? 0;
                                // Page limits are inclusive and default to 0 and int.MaxValue,
                                // while thresholds must be strictly exceeded. With rebuild at 30,
                                // reorganize at 10 and 20% fragmentation, only a reorganize
                                // qualifies; at 40% both qualify and rebuild wins below.
                                bool needToRebuild = policy.RebuildFragmentationThreshold < targetIndex.Fragmentation && minPages <= targetIndex.Pages && maxPages >= targetIndex.Pages;
                                bool needToReorganize = policy.ReorganizeFragmentationThreshold < targetIndex.Fragmentation && minPages <= targetIndex.Pages && maxPages >= targetIndex.Pages;

                                // The policy can switch off either action independently.
                                if (!policy.NeedRebuild)
                                {
                                    needToRebuild = false;
                                }

                                if (!policy.NeedReorganize)
                                {
                                    needToReorganize = false;
                                }

                                if (needToRebuild || needToReorganize)
                                {
                                    #region Policy
                                    var activity = await ActivityFactory.CreateActivity(parentActivity, index);
                                    try
                                    {
                                        #region Insert in_progress activity
                                        await ActivityFactory.UpdateActivityStatus(activity, ActivityResult.Working);

                                        #endregion
                                        policy.CurrentStatus = PolicyStatus.Running;
                                        policy.LastRunMessage = " ";
                                        // Saving here shows the policy as Running, with a blank
                                        // message, while the index operation is in progress.
                                        await db.SaveChangesAsync(cancellationToken);

                                        if (needToRebuild)
                                        {
                                            if (policy.RebuildStatus == IndexStatus.RebuildingOnline)
                                            {
                                                activity.Action = ActivityAction.IndexRebuildOnline;
                                                // An online rebuild runs only when RebuildStatus
                                                // asks for it, and any other value falls back to an
                                                // offline rebuild. Both pass the policy's Maxdop.
                                                index = await m_indexManager.PolicyOperateIndex(index, IndexStatus.RebuildingOnline, cancellationToken, policy.ScanDensity, policy.Maxdop);
                                            }
                                            else
                                            {
                                                activity.Action = ActivityAction.IndexRebuild;
                                                index = await m_indexManager.PolicyOperateIndex(index, IndexStatus.Rebuilding, cancellationToken, policy.ScanDensity, policy.Maxdop);
                                            }
                                        }
                                        else
                                        {
                                            activity.Action = ActivityAction.IndexReorganize;
                                            // A reorganize receives 0 for the parallelism
                                            // argument.
                                            index = await m_indexManager.PolicyOperateIndex(index, IndexStatus.Reorganizing, cancellationToken, policy.ScanDensity, 0);
                                        }

                                        activity.FragmentationAfter = index.Fragmentation;
                                        activity.FragmentsAfter = index.Fragments;
                                        activity.PagesAfter = index.Pages;


                                        // Removing the target marks it as done for later passes
                                        // and for the finished count.
                                        finalList.Remove(item);
                                        finishedIndecies.Add(item);

                                        await ActivityFactory.UpdateActivityStatus(activity, ActivityResult.Success);
                                    }
                                    catch (Exception ex)
                                    {
                                        #region Update Activity failure

                                        // If the operation threw, index still holds the state read
                                        // before it, so the after figures equal the before state.
                                        // The target stays in finalList for the next pass, and a
                                        // cancellation raised inside the operation is also
                                        // recorded here as a failure.
                                        activity.FragmentationAfter = index.Fragmentation;
                                        activity.FragmentsAfter = index.Fragments;
                                        activity.PagesAfter = index.Pages;
                                        await ActivityFactory.UpdateActivityStatus(activity, ActivityResult.Failure, ex.GetType().ToString());
                                        #endregion
                                    }
                                    #endregion
                                
                                }
                                else
                                {
                                    // Targets that need no action also count as finished.
                                    finalList.Remove(item);
                                    finishedIndecies.Add(item);
                                }
                            }
                            else if (server == null)
                            {
                                throw new ItemNotFoundException(Properties.Resources.ServerNotFound);
                            }

                            // The deadline is checked after every target. The break leaves only
                            // this server's loop, so the after script still runs, the server
                            // counts as visited, and each later server in this pass gets at most
                            // one target before the same check stops it.
                            if (DateTime.Now >= timeForCancel)
                            {
                                policy.LastRunResult = PolicyRunResult.Skipped;
                                policy.CurrentStatus = PolicyStatus.Finished;
                                policy.LastRunMessage = string.Format(Properties.Resources.PolicyExpired, policy.Name);
                                await db.SaveChangesAsync(cancellationToken);
                                break;
                            }
                        }
                        #endregion
                        // The after script runs once the server's loop ends, whether or not every
                        // target succeeded.
                        if (!string.IsNullOrEmpty(policy.ScriptAfter) && !afterScrtptExecuted)
                        {
                            await m_environmentResourcesProvider.ExecuteScript(server, policy.ScriptAfter, cancellationToken);
                            afterScrtptExecuted = true;
                        }
                        finishedServers.Add(serverName);
                    }
                }
                #endregion

                // Servers that completed this pass with no target left in finalList are not
                // visited again.
                if (finishedServers.Count() != 0 && serversName.Count() != 0)
                {
                    foreach (var server in finishedServers)
                    {
                        if (!finalList.Any(t => t.ServerName == server))
                        {
                            serversName.Remove(server);
                        }
                    }
                }
                    
                attempt++;
                // An empty finalList sets the limit to the current count so that the loop ends.
                // For example, MaxFailuresCount 3 with a target that keeps failing gives three
                // passes with two postponements between them.
                maxFailuresCount = finalList.Count == 0 ? attempt : maxFailuresCount;

                if (attempt < maxFailuresCount)
                {
                    // If waiting RetryPostponeMinutes would reach the deadline, it waits only
                    // until the deadline and marks the run Skipped instead of making another pass.
                    if (DateTime.Now + TimeSpan.FromMinutes(policy.RetryPostponeMinutes) >= timeForCancel)
                    {
                        await (timeForCancel - DateTime.Now).SafeDelay(cancellationToken);
                        policy.LastRunResult = PolicyRunResult.Skipped;
                        policy.CurrentStatus = PolicyStatus.Finished;
                        policy.LastRunMessage = string.Format(Properties.Resources.PolicyExpired, policy.Name);
                        await db.SaveChangesAsync(cancellationToken);
                        break;
                    }

                    await TimeSpan.FromMinutes(policy.RetryPostponeMinutes).SafeDelay(cancellationToken);
                }

                // Stops further passes once the deadline has passed, for example after a long
                // pass.
                if (DateTime.Now >= timeForCancel)
                {
                    policy.LastRunResult = PolicyRunResult.Skipped;
                    policy.CurrentStatus = PolicyStatus.Finished;
                    policy.LastRunMessage = string.Format(Properties.Resources.PolicyExpired, policy.Name);
                    await db.SaveChangesAsync(cancellationToken);
                    break;
                }
            }
            while (attempt < maxFailuresCount);

            // Only the count of finished targets leaves this method; ExecuteAsync compares it with
            // the size of its selection.
            finishedIndexes = finishedIndecies.Count();
            return awaitedResources;
        }

        /// <summary>
        /// Compares the server's current figures with each configured limit and returns the
        /// concatenated resource texts of every limit that tripped. It returns an empty string when
        /// all limits pass or none are set.
        /// </summary>
        async Task<string> CheckResourcesAsync(IDataContext db, Policy policy, Server server, CancellationToken cancellationToken)
        {
            #region Resources

            EnvironmentResources resources = await m_environmentResourcesProvider.GetResourcesAsync(server, cancellationToken);

            string awaitedResources = string.Empty;

            // Check processor usage
            if (policy.MaxProcessorLoadCheck.HasValue)
            {
                // CPU trips when the load reaches or exceeds the limit; for example, a limit of 80
                // with a load of 85 adds the CPU text.
                if (policy.MaxProcessorLoadCheck.Value <= resources.ProcessorLoad)
                {
                    awaitedResources += Properties.Resources.PolicyExecutor_AwaitedCPUResource;
                }
            }

            // Check RAM usage
            if (policy.MaxMemoryUsageCheck.HasValue)
            {
                // Memory and disk trip when the measured value is at or below the configured
                // value; for example, a limit of 70 with usage of 60 adds the RAM text.
                if (policy.MaxMemoryUsageCheck.Value >= resources.MemoryUsage)
                {
                    awaitedResources += Properties.Resources.PolicyExecutor_AwaitedRAMResource;
                }
            }

            // Check HDD space
            if (policy.MaxHardDiskUsageCheck.HasValue)
            {
                if (policy.MaxHardDiskUsageCheck.Value >= resources.HardDiskUsage)
                {
                    awaitedResources += Properties.Resources.PolicyExecutor_AwaitedHDDResource;
                }
            }

            // Check transaction log space
            var transactionLogUsage = await m_environmentResourcesProvider.GetTransactionLogUsageAsync(server, policy, cancellationToken);
            // Transaction log usage is fetched even when no log limit is set, and it trips when
            // usage reaches or exceeds the limit.
            if (policy.MaxTransactionLogUsageCheck.HasValue)
            {
                if (policy.MaxTransactionLogUsageCheck.Value <= transactionLogUsage)
                {
                    awaitedResources += Properties.Resources.PolicyExecutor_AwaitedTransactionLogUsageResource;
                }
            }

            // Check active job count
            if (policy.MaxActiveJobCountCheck.HasValue)
            {
                // Job and transaction counts trip when the count reaches the limit.
                if (policy.MaxActiveJobCountCheck.Value <= resources.ActiveJobCount)
                {
                    awaitedResources += Properties.Resources.PolicyExecutor_AwaitedJobCountResource;
                }
            }

            // Check active transaction count
            if (policy.MaxActiveTransactionCountCheck.HasValue)
            {
                if (policy.MaxActiveTransactionCountCheck.Value <= resources.ActiveTransactionCount)
                {
                    awaitedResources += Properties.Resources.PolicyExecutor_AwaitedTransactionCountResource;
                }
            }
            #endregion
            return awaitedResources;
        }

        /// <summary>
        /// Mails every notification of the policy whose Result matches the run's outcome, using
        /// SMTP settings read through its own data context. Nothing is sent without an SmtpLogin,
        /// and errors are logged rather than thrown.
        /// </summary>
        async Task SendNotificationsAsync(Policy policy, CancellationToken cancellationToken)
        {
            using (var db = m_dataContextFactory.Create())
            {
                try
                {
                    var senderAccount = await db.Settings.GetValueAsync("SmtpLogin", cancellationToken);


                    if (!string.IsNullOrEmpty(senderAccount))
                    {
                        var senderHost = await db.Settings.GetValueAsync("SmtpHost", cancellationToken);
                        // A missing or unparsable port gives 0, and SSL defaults to false.
                        var senderPort = await db.Settings.TryGetValueAsync("SmtpPort", int.TryParse, 0, cancellationToken);
                        var senderEnableSsl = await db.Settings.TryGetValueAsync("SmtpEnableSsl", bool.TryParse, false, cancellationToken);
                        var senderPassword = await db.Settings.GetValueAsync("SmtpPassword", cancellationToken);
                        var senderDefaultMailSubject = await db.Settings.GetValueAsync("SmtpSubject", cancellationToken);

                        using (var client = m_smtpClientFactory.Create(senderHost, senderPort, senderEnableSsl, senderAccount, senderPassword))
                        {
                            PolicyRunResult policyLastRunResult;

                            // Delay and any other unlisted result fall under Failure, so delayed
                            // runs reach Failure subscribers, while GetNotigicationMessage still
                            // words the text from the actual result.
                            policyLastRunResult = PolicyRunResult.Success;
                            if (policy.LastRunResult == PolicyRunResult.Success)
                            {
                                policyLastRunResult = PolicyRunResult.Success;
                                if (attempt > 1)
                                {
                                    // ExecuteAsync saved before this call, and this method saves
                                    // through a different context, so the replaced text, such as "
                                    // after 3 atempts", reaches only the mail body below.
                                    policy.LastRunMessage = " after " + attempt + " atempts";
                                }
                            }
                            else if (policy.LastRunResult == PolicyRunResult.Warning)
                            {
                                policyLastRunResult = PolicyRunResult.Warning;
                            }
                            else if (policy.LastRunResult == PolicyRunResult.Skipped)
                            {
                                policyLastRunResult = PolicyRunResult.Skipped;
                            }
                            else if (policy.LastRunResult == PolicyRunResult.Cancelled)
                            {
                                policyLastRunResult = PolicyRunResult.Cancelled;
                            }
                            else
                            {
                                policyLastRunResult = PolicyRunResult.Failure;
                            }

                            foreach (var notification in policy.Notifications.Where(n => n.Result == policyLastRunResult))
                            {
                                using (var message = new MailMessage())
                                {
                                    // Warning and Cancelled bodies list each stored resource-check
                                    // text and then the collected error text, each after a blank
                                    // line; other results append LastRunMessage instead.
                                    if (policyLastRunResult == PolicyRunResult.Warning || policyLastRunResult == PolicyRunResult.Cancelled)
                                    {
                                        string msg = "";

                                        if (resourcesCheck.Count > 0)
                                        {
                                            foreach (var check in resourcesCheck)
                                            {
                                                msg += "\n\n" + check.ToString();
                                            }

                                        }
                                        // this.message is the field holding collected errors,
                                        // while the local message is the mail being built.
                                        msg += "\n\n" + this.message;
                                        message.Body = GetNotigicationMessage(policy) + msg;
                                    }
                                    else
                                    {
                                        message.Body = GetNotigicationMessage(policy) + " - " + policy.LastRunMessage;
                                    }

                                    message.Subject = (!string.IsNullOrEmpty(senderDefaultMailSubject)) ? senderDefaultMailSubject : "Policy notification";
                                    message.From = (new MailAddress(senderAccount));
                                    // Recipients come from the notification's semicolon-separated
                                    // list.
                                    FillUpAddressCollection(message.To, notification.To);
                                    try
                                    {
                                        await client.SendMailAsync(message);
                                    }
                                    catch (SmtpException ex)
                                    {
                                        // A send failure is logged and recorded as a warning
                                        // entry, and the remaining notifications are still
                                        // attempted.
                                        Logger.Error(ex.Message);
                                        db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Properties.Resources.CouldnTSendNotificationForPolicy, policy.Name, ex.Message, ServiceLogEntryLevel.Warning));
                                    }
                                }

                                // Saves after each notification so that any recorded send failure
                                // is stored.
                                await db.SaveChangesAsync(cancellationToken);
                            }

                        }
                    }
                    else
                    {
                        Logger.Error(Properties.Resources.SenderSMTPAccountIsNotConfigured);
                    }

                }
                catch (Exception ex)
                {
                    // Any other error, such as an address that cannot be parsed, is logged and
                    // ends sending for this run.
                    Logger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Adds each ';'-separated part of the list to the collection; a null or empty list adds
        /// nothing. A part that MailAddressCollection.Add cannot parse throws to the caller.
        /// </summary>
        void FillUpAddressCollection(MailAddressCollection collection, string notificationAddresses)
        {
            if (!string.IsNullOrEmpty(notificationAddresses))
            {
                var addresses = notificationAddresses.Split(';');
                foreach (var address in addresses)
                {
                    collection.Add(address);
                }
            }
        }

        /// <summary>
        /// Picks the resource text for the stored result, formatted with the policy name. A null
        /// result gives an empty string, and an unlisted value throws ArgumentOutOfRangeException,
        /// which the outer handler of SendNotificationsAsync logs.
        /// </summary>
        string GetNotigicationMessage(Policy policy)
        {
            string notigicationMessage = "";

            if (policy.LastRunResult != null)
            {
                switch (policy.LastRunResult)
                {
                    case PolicyRunResult.Cancelled:
                        notigicationMessage = string.Format(Properties.Resources.PolicyCancelled, policy.Name);
                        break;
                    case PolicyRunResult.Failure:
                        notigicationMessage = string.Format(Properties.Resources.PolicyFailure, policy.Name);
                        break;
                    case PolicyRunResult.Success:
                        notigicationMessage = string.Format(Properties.Resources.PolicySuccess, policy.Name);
                        break;
                    case PolicyRunResult.Warning:
                        notigicationMessage = string.Format(Properties.Resources.PolicyWarnings, policy.Name);
                        break;
                    case PolicyRunResult.Delay:
                        notigicationMessage = string.Format(Properties.Resources.PolicyDelay, policy.Name);
                        break;
                    case PolicyRunResult.Skipped:
                        notigicationMessage = string.Format(Properties.Resources.PolicyExpired, policy.Name);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return notigicationMessage;
        }
    }
}
