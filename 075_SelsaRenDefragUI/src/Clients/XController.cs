/*
 * Runs index maintenance jobs one at a time from a single shared instance: analysis, rebuild,
 * online rebuild, reorganization, duplicate deletion and replay of paused work. JobAlreadyRunning
 * acts as a gate that waiting callers poll once a second. Each job-starting method takes the gate,
 * clears any pause request, creates a fresh cancellation source and awaits a private worker. The
 * analyze, rebuild, online rebuild and reorganize workers record a parent Activity and one child
 * per index, run each child to Success, Failure, Cancel or Paused, raise Updated, save in batches
 * and roll the outcomes up into the parent. Paused children gather in PausedActivities, which
 * ResumeJobs replays through the management service.
 */
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Models;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.ViewModels;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.UI.Clients
{
    /// <summary>
    /// Reached only through Instance. All jobs share its fields, so the job gate, scan density,
    /// pause flag and cancellation source always describe whichever job is current.
    /// </summary>
    public class XController
    {
        /// <summary>
        /// Child activities left Paused. The constructor seeds it from the database, and the
        /// workers' pause branches append to it, skipping entries already present. ResumeActivities
        /// drains it: it removes each child before replaying it and adds the child back if it is
        /// paused again.
        /// </summary>
        public List<Activity> PausedActivities = new List<Activity>();
        /// <summary>
        /// The single-job gate. Every job-starting method sets it true before its worker and false
        /// in a finally block. A worker that throws therefore still releases it for the callers
        /// polling in WaitUntilJobFinish.
        /// </summary>
        public bool JobAlreadyRunning { get; set; }
        /// <summary>
        /// Every status change of parent and child activities goes through this instance.
        /// </summary>
        private ActivityHelper ActivityHelper= new ActivityHelper();
        private IDataContextFactory m_dataContextFactory;
        private IManagementService m_managementService;
        /// <summary>
        /// Density stored by the most recent job-starting method. Workers and ResumeActivities read
        /// this field for each index rather than capturing it once. ResumeJobs never sets it, so a
        /// resume uses whatever density the last job stored, or Sampled if none has.
        /// </summary>
        private ScanDensity m_scanDensity;
        /// <summary>
        /// Replaced at the start of each job, so a new job never inherits an earlier cancellation.
        /// CancelJobs signals whichever source is current.
        /// </summary>
        private CancellationTokenSource tokenSource;
        private List<Task> m_tasks = new List<Task>();

        /// <summary>
        /// Private, so the Lazy in m_instance is the only creator. In design-time usage mode it
        /// skips the services and the database, leaving the factories null and PausedActivities
        /// empty.
        /// </summary>
        private XController()
        {
            m_scanDensity = ScanDensity.Sampled;
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                m_dataContextFactory = Program.Services.DataContextFactory;
                m_managementService = Program.Services.ManagementServiceFactory.Create();

                // Loads only paused rows whose ParentActivity is non-zero, that is, rows attached
                // to a parent. Paused work from an earlier run can then be resumed. The context is
                // disposed once the list is built.
                using (var db = m_dataContextFactory.Create())
                {
                    PausedActivities = db.Activities.Where(i => i.Result == ActivityResult.Paused && i.ParentActivity != 0).ToList();
                }
            }
        }

        /// <summary>
        /// Lazy with its default thread-safety mode runs the constructor once, on the first read of
        /// Instance. The database query therefore happens then, not when the type loads.
        /// </summary>
        private static readonly Lazy<XController> m_instance = new Lazy<XController>(() => new XController());

        public static XController Instance => m_instance.Value;
        private static Dictionary<IndexViewModel, int> m_activities = new Dictionary<IndexViewModel, int>();

        /// <summary>
        /// Holds the child list of the worker that is currently looping. It is set after the
        /// children are saved and set back to null once the parent result is stored.
        /// </summary>
        public List<Activity> RunningActivities { get; set; }

        public ScanDensity ScanDensity
        {
            get { return m_scanDensity; }
        }
        /// <summary>
        /// Set by PauseJobs and checked before each child. It stays set after the job ends and is
        /// cleared only by ResetPause at the start of the next job.
        /// </summary>
        private bool IsPauseRequested { get; set; }

        /// <summary>
        /// Raised with null event args by the analyze, rebuild and reorganize entry points after
        /// their worker returns normally. ResumeActivities raises it once per parent instead.
        /// </summary>
        public event EventHandler ActivityFinished;
        /// <summary>
        /// Carries a status text such as Analyzing... and is raised just before the worker runs.
        /// ResumeActivities raises it once per child, with the text chosen from that child's
        /// Action.
        /// </summary>
        public event EventHandler<string> ActivityStarted;

        /// <summary>
        /// Raised synchronously for each parent or child at every status step. Handlers receive the
        /// Activity object itself, including the fields set just before the call.
        /// </summary>
        public event EventHandler<Activity> Updated;

        /// <summary>
        /// Waits for the gate, then analyzes the given indexes as one parent activity; selectedOnly
        /// is passed on to CreateParent. If the worker throws, ActivityFinished is not raised, but
        /// the finally block still reopens the gate and the exception reaches the caller.
        /// </summary>
        public async Task AnalyzeIndices(IndexViewModel[] indexes, ScanDensity density, bool selectedOnly = true)
        {
            // Stored before waiting. A running worker reads this field for each index, so its
            // remaining indexes pick up this density too.
            m_scanDensity = density;

            // Polls once a second until the running job clears the flag. There is no timeout, so a
            // job that never finishes keeps this call waiting.
            while (JobAlreadyRunning)
            {
                await WaitUntilJobFinish();
            }

            JobAlreadyRunning = true;

            // Clears a pause left over from PauseJobs. Without this, the new worker would mark
            // every child Paused straight away.
            ResetPause();
            tokenSource = new CancellationTokenSource();

            try
            {
                OnActivityStarted("Analyzing...");
                await AnalyzeAsync(indexes, tokenSource.Token, selectedOnly);
                OnActivityFinished();
            }
            finally
            {
                JobAlreadyRunning = false;
            }
        }
        
        /// <summary>
        /// Same sequence as AnalyzeIndices, with false passed as the selected flag to AnalyzeAsync
        /// and on to CreateParent.
        /// </summary>
        public async Task AnalyzeToolstrip(ObjectTreeView objectTreeView, IndexViewModel[] indexes, ScanDensity density )
        {
            m_scanDensity = density;
            
            while (JobAlreadyRunning)
            {
                await WaitUntilJobFinish();
            }

            JobAlreadyRunning = true;

            ResetPause();
            tokenSource = new CancellationTokenSource();

            try
            {
                OnActivityStarted("Analyzing...");
                await AnalyzeAsync(indexes, tokenSource.Token, false);
                OnActivityFinished();
            }
            finally
            {
                JobAlreadyRunning = false;
            }
        }

        /// <summary>
        /// Workers check the token before each child, not during one. The child in progress
        /// finishes and every later child is marked Cancel. Before any job has started the source
        /// is null and nothing happens.
        /// </summary>
        public void CancelJobs()
        {
            if (tokenSource != null)
            {
                tokenSource.Cancel();
            }
        }

        /// <summary>
        /// Uses the same gate, pause reset and fresh token as the other jobs, but records no
        /// activities and raises neither ActivityStarted nor ActivityFinished.
        /// </summary>
        public async Task DeleteDuplicateIndices(IndexViewModel[] indexes, ScanDensity density, bool selectedOnly = true)
        {
            m_scanDensity = density;

            while (JobAlreadyRunning)
            {
                await WaitUntilJobFinish();
            }

            JobAlreadyRunning = true;
            ResetPause();
            tokenSource = new CancellationTokenSource();

            try
            {
                await DeleteAsync(indexes, tokenSource.Token, selectedOnly);
            }
            finally
            {
                JobAlreadyRunning = false;
            }
        }

        /// <summary>
        /// Creates a management client for this call only and disposes it after the awaited result
        /// returns, so the using scope covers the whole request.
        /// </summary>
        public async Task<ResourcesModel> GetResources(string server, List<int?> databaseId)
        {
            using (var ms = m_managementService.Create())
            {
                return await ms.GetResources(server, databaseId);
            }
        }

        /// <summary>
        /// Returns true only when the Windows service with this name is in the Running state; any
        /// other state, such as Stopped or StartPending, gives false. Reading Status for a service
        /// that is not installed throws InvalidOperationException, which reaches the caller.
        /// </summary>
        public bool IsAgentRunning()
        {
            var sc = new System.ServiceProcess.ServiceController("SelsaRenDefragAgent");
            if (sc != null)
            {
                if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Requests a pause and returns only once the current job has cleared the gate. The worker
        /// does not stop early: it walks its remaining children and marks each one Paused. If no
        /// job is running the call returns at once, and the next job's ResetPause discards the
        /// request.
        /// </summary>
        public async Task PauseJobs()
        {
            IsPauseRequested = true;
            while (JobAlreadyRunning)
            {
                await WaitUntilJobFinish();
            }
        }

        /// <summary>
        /// Rebuilds the given indexes under one IndexRebuild parent. fillFactor reaches only each
        /// index's RebuildAsync call and does not change the parent action.
        /// </summary>
        public async Task RebuildIndices(IndexViewModel[] indexes, ScanDensity density, bool selectedOnly = true, bool fillFactor = false)
        {
            m_scanDensity = density;
            while (JobAlreadyRunning)
            {
                await WaitUntilJobFinish();
            }

            JobAlreadyRunning = true;
            ResetPause();
            tokenSource = new CancellationTokenSource();

            try
            {
                OnActivityStarted("Rebuilding...");
                await RebuildAsync(indexes, tokenSource.Token, selectedOnly, fillFactor);
                OnActivityFinished();
            }
            finally
            {
                JobAlreadyRunning = false;
            }
        }
        /// <summary>
        /// Like RebuildIndices, but the worker records an IndexRebuildOnline parent and calls each
        /// index's RebuildOnlineAsync.
        /// </summary>
        public async Task RebuildOnlineIndices(IndexViewModel[] indexes, ScanDensity density, bool selectedOnly = true, bool fillFactor = false)
        {
            m_scanDensity = density;
            while (JobAlreadyRunning)
            {
                await WaitUntilJobFinish();
            }

            JobAlreadyRunning = true;
            ResetPause();
            tokenSource = new CancellationTokenSource();

            try
            {
                OnActivityStarted("Rebuilding...");
                await RebuildOnlineAsync(indexes, tokenSource.Token, selectedOnly, fillFactor);
                OnActivityFinished();
            }
            finally
            {
                JobAlreadyRunning = false;
            }
        }

        /// <summary>
        /// Reorganizes the given indexes under one IndexReorganize parent, with the same gate,
        /// pause reset and fresh token as the other entry points.
        /// </summary>
        public async Task ReorganizeIndices(IndexViewModel[] indexes, ScanDensity density, bool selectedOnly = true)
        {
            m_scanDensity = density;

            while (JobAlreadyRunning)
            {
                await WaitUntilJobFinish();
            }
            JobAlreadyRunning = true;
            ResetPause();
            tokenSource = new CancellationTokenSource();

            try
            {
                OnActivityStarted("Reorganizing...");
                await ReorganizeAsync(indexes, tokenSource.Token, selectedOnly);
                OnActivityFinished();
            }
            finally
            {
                JobAlreadyRunning = false;
            }
        }

        /// <summary>
        /// Replays PausedActivities under the gate. Because it is async void, callers cannot await
        /// it or learn when it ends, and an escaping exception is raised on the captured
        /// synchronization context. It neither sets m_scanDensity nor raises ActivityStarted
        /// itself; ResumeActivities raises ActivityStarted per child.
        /// </summary>
        public async void ResumeJobs()
        {
            while (JobAlreadyRunning)
            {
                await WaitUntilJobFinish();
            }

            JobAlreadyRunning = true;
            ResetPause();
            tokenSource = new CancellationTokenSource();

            try
            {
                await ResumeActivities(tokenSource.Token);
            }
            finally
            {
                JobAlreadyRunning = false;
            }
        }

        /// <summary>
        /// Records the parent, then creates and saves one child per index. It processes the
        /// children in array order, choosing for each one between cancel, pause and analysis, and
        /// finally stores the rolled-up parent result. All changes go through one context that
        /// lives for the whole job.
        /// </summary>
        private async Task AnalyzeAsync(IndexViewModel[] indexes, CancellationToken ct, bool selected)
        {
            
            using (var db = m_dataContextFactory.Create())
            {
                // Throws InvalidOperationException for an empty array before anything is written,
                // because CreateParentActivity reads the first index.
                var parentActivity = await CreateParentActivity(ActivityAction.IndexAnalyze, indexes, selected);

                db.Activities.Add(parentActivity);
                // The parent is persisted, with whatever key the store gives it, before the
                // children are built from it.
                await db.SaveChangesAsync();
                var activitiesDict = await CreateAllActivities(parentActivity, indexes);
                var activities = activitiesDict.Keys.ToList();
                db.Activities.AddRange(activities);
                parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Working, "Running");
                await db.SaveChangesAsync();
                // Published only after the children are saved, so readers see activities that
                // already exist in the store.
                RunningActivities = activities;
                OnUpdate(parentActivity);

                var hasFailure = false;
                var hasCanceled = false;
                var hasSuccess = false;
                var hasPause = false;
                // Counts the children processed since the last save, which bounds how many pending
                // changes the context holds.
                var counter = 0;

                foreach (var activity in activities)
                {
                    counter++;
                    // The Working state is set and announced before the branch below. Subscribers
                    // therefore see each child start, even one that is paused or cancelled at
                    // once.
                    activity.Result = ActivityResult.Working;
                    activity.StartTime = DateTimeOffset.UtcNow;
                    activity.Message = "Running";
                    OnUpdate(activity);
                    // Scans the pairs for this activity to get the index it was created for in
                    // CreateAllActivities.
                    var index = activitiesDict.SingleOrDefault(i => i.Key == activity).Value;
                    
                    // Cancellation is checked first. After CancelJobs, a pending pause request no
                    // longer matters and every remaining child becomes Cancel.
                    if (!ct.IsCancellationRequested)
                    {
                        // A paused child does no work. Its end time equals its start time, its
                        // after figures copy the before figures so no change is recorded, and it
                        // joins PausedActivities once for ResumeJobs.
                        if (IsPauseRequested)
                        {
                            hasPause = true;
                            activity.EndTime = activity.StartTime;
                            activity.Message = "Paused";
                            activity.Result = ActivityResult.Paused;
                            activity.FragmentationAfter = activity.FragmentationBefore;
                            activity.FragmentsAfter = activity.FragmentsBefore;
                            activity.PagesAfter = activity.PagesBefore;
                            await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Paused, "Paused");
                            if (!PausedActivities.Contains(activity))
                            {
                                PausedActivities.Add(activity);
                            }
                        }
                        else
                        {
                            try
                            {
                                // Once the index's own analysis completes, its Fragmentation,
                                // Fragments and Pages are read as the child's after figures.
                                await index.AnalyzeAsync(m_scanDensity);
                                hasSuccess = true;
                                activity.Result = ActivityResult.Success;
                                activity.EndTime = DateTimeOffset.UtcNow;
                                activity.Message = "";
                                activity.FragmentationAfter = index.Fragmentation;
                                activity.FragmentsAfter = index.Fragments;
                                activity.PagesAfter = index.Pages;
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Success, "");
                            }
                            catch (Exception ex)
                            {
                                // A failure affects only this child: the exception message is kept
                                // and the loop moves on to the next index. The after figures are
                                // whatever the view model holds after the failed call.
                                activity.Result = ActivityResult.Failure;
                                activity.EndTime = DateTimeOffset.UtcNow;
                                activity.Message = ex.Message.ToString();
                                activity.FragmentationAfter = index.Fragmentation;
                                activity.FragmentsAfter = index.Fragments;
                                activity.PagesAfter = index.Pages;
                                hasFailure = true;
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Failure, ex.Message.ToString());
                            }
                        }
                    }
                    else
                    {
                        // Like paused children, cancelled ones get zero duration and unchanged
                        // after figures.
                        hasCanceled = true;
                        activity.EndTime = activity.StartTime;
                        activity.Message = "Cancelled";
                        activity.Result = ActivityResult.Cancel;
                        activity.FragmentationAfter = activity.FragmentationBefore;
                        activity.FragmentsAfter = activity.FragmentsBefore;
                        activity.PagesAfter = activity.PagesBefore;
                        await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Cancel, "Cancelled");
                    }
                    OnUpdate(activity);

                    // counter is incremented at the top of the loop, so the first save runs after
                    // the 1001st child (1001 > 1000) and resets the counter to 0. The next save
                    // comes 1001 children later, and the final save covers the rest.
                    if (counter > 1000)
                    {
                        await db.SaveChangesAsync();
                        counter = 0;
                    }
                }

                // Roll-up precedence: any pause makes the parent Paused. Otherwise, cancels or
                // failures with no success give Failure, a mix with at least one success gives
                // Warning, and anything else gives Success. For example, one failure and two
                // successes give Warning, while three cancels give Failure.
                if (hasPause)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Paused, "");
                }
                else if ((hasCanceled | hasFailure) && !hasSuccess)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, "");
                }
                else if ((hasCanceled | hasFailure) & hasSuccess)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Warning, "");
                }
                else
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Success, "");
                }
                OnUpdate(parentActivity);
                // Cleared before the final save, which writes the parent result and any children
                // not covered by a batch save.
                RunningActivities = null;
                await db.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Tracks a tree-view refresh as a single parent activity with no children. The parent
        /// itself takes the Paused, Cancel or Failure state, and the focused node is refreshed at
        /// the current density.
        /// </summary>
        private async Task AnalyzeToolstripAsync(ObjectTreeView objectTreeView, IndexViewModel[] indexes, CancellationToken ct, bool selected)
        {
            
            using (var db = m_dataContextFactory.Create())
            {
                var activity = await CreateParentActivity(ActivityAction.IndexAnalyze, indexes, selected);
                db.Activities.Add(activity);
                await db.SaveChangesAsync();
                activity = await ActivityHelper.UpdateParentActivityStatus(activity, ActivityResult.Working, "Running");

                await db.SaveChangesAsync();
                OnUpdate(activity);

                var hasFailure = false;
                var hasCanceled = false;
                var hasSuccess = false;
                var hasPause = false;
                
                    // There is only one unit of work, so the cancel and pause checks run once. On
                    // pause, the parent itself is added to PausedActivities.
                    if (!ct.IsCancellationRequested)
                    {
                        if (IsPauseRequested)
                        {
                            hasPause = true;
                            activity.EndTime = activity.StartTime;
                            activity.Message = "Paused";
                            activity.Result = ActivityResult.Paused;
                            activity.FragmentationAfter = activity.FragmentationBefore;
                            activity.FragmentsAfter = activity.FragmentsBefore;
                            activity.PagesAfter = activity.PagesBefore;
                            await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Paused, "Paused");
                            if (!PausedActivities.Contains(activity))
                            {
                                PausedActivities.Add(activity);
                            }
                        }
                        else
                        {
                            try
                            {
                                // hasSuccess is not set on this path. A successful refresh
                                // therefore leaves all three flags false, and the roll-up below
                                // ends in its final Success branch.
                                await objectTreeView.RefreshNodeAsync(objectTreeView.FocusedNode, m_scanDensity);
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Success, "");
                            }
                            catch (Exception ex)
                            {
                                activity.Result = ActivityResult.Failure;
                                activity.EndTime = DateTimeOffset.UtcNow;
                                activity.Message = ex.Message.ToString();
                                // Unlike the other workers, this failure branch sets the after
                                // figures to zero instead of copying the before figures.
                                activity.FragmentationAfter = 0;
                                activity.FragmentsAfter = 0;
                                activity.PagesAfter = 0;
                                hasFailure = true;
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Failure, ex.Message.ToString());
                            }
                        }
                    }
                    else
                    {
                        hasCanceled = true;
                        activity.EndTime = activity.StartTime;
                        activity.Message = "Cancelled";
                        activity.Result = ActivityResult.Cancel;
                        activity.FragmentationAfter = activity.FragmentationBefore;
                        activity.FragmentsAfter = activity.FragmentsBefore;
                        activity.PagesAfter = activity.PagesBefore;
                        await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Cancel, "Cancelled");
                    }
                    
                

                // With at most one flag set, a pause gives Paused and a cancel or failure gives
                // Failure.
                if (hasPause)
                {
                    activity = await ActivityHelper.UpdateParentActivityStatus(activity, ActivityResult.Paused, "");
                }
                else if ((hasCanceled | hasFailure) && !hasSuccess)
                {
                    activity = await ActivityHelper.UpdateParentActivityStatus(activity, ActivityResult.Failure, "");
                }
                else if ((hasCanceled | hasFailure) & hasSuccess)
                {
                    activity = await ActivityHelper.UpdateParentActivityStatus(activity, ActivityResult.Warning, "");
                }
                else
                {
                    activity = await ActivityHelper.UpdateParentActivityStatus(activity, ActivityResult.Success, "");
                }
                
                OnUpdate(activity);
                RunningActivities = null;
                await db.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Builds one child per index, in array order, through ActivityHelper.CreateActivity, and
        /// maps each child back to its index. Dictionary.Add throws ArgumentException if two
        /// children compare equal as keys. An empty array gives an empty dictionary.
        /// </summary>
        private async Task<Dictionary<Activity, IndexViewModel>> CreateAllActivities(Activity root, IndexViewModel[] indexes)
        {
            var activities = new Dictionary<Activity, IndexViewModel>();
            var activityList = new List<Activity>();
            
            foreach (var index in indexes)
            {
                
                var item = await ActivityHelper.CreateActivity(root, index);
                activityList.Add(item);
                activities.Add(item, index);

            }
            
            return activities;
        }

        /// <summary>
        /// Picks the narrowest scope that all indexes share, comparing each with the first: Table
        /// if all share its TableId, else Database, else Server, else All. For example, two indexes
        /// on different tables of one database give Database, and a single index gives Table. First
        /// throws InvalidOperationException on an empty array.
        /// </summary>
        private async Task<Activity> CreateParentActivity(ActivityAction action, IndexViewModel[] indexes, bool selected)
        {
            var index = indexes.First();
            
            ActivityParent parentType = ActivityParent.All;
            
            if (indexes.All(i => i.TableId == index.TableId))
            {
                parentType = ActivityParent.Table;
            }
            else if (indexes.All(i => i.Database == index.Database))
            {
                parentType = ActivityParent.Database;
            }
            else if (indexes.All(i => i.Server == index.Server))
            {
                parentType = ActivityParent.Server;
            }

            // The first index stands for the whole set, and the initiator is always Manual.
            return await ActivityHelper.CreateParent(parentType, index, action, ActivityInitiator.Manual, selected);
        }

        /// <summary>
        /// Awaits each deletion in turn. The first exception stops the rest and propagates to
        /// DeleteDuplicateIndices, whose finally block reopens the gate.
        /// </summary>
        private async Task DeleteAsync(IndexViewModel[] indexes, CancellationToken ct, bool selected)
        {
            
            foreach (var index in indexes)
            {
                await index.DeleteDuplicateAsync();
            }
        }

        /// <summary>
        /// With no subscribers nothing is called. Handlers run synchronously on the worker's
        /// current context before the worker continues.
        /// </summary>
        private void OnActivityFinished()
        {
            ActivityFinished?.Invoke(this, null);
        }

        private void OnActivityStarted(string message)
        {
            ActivityStarted?.Invoke(this, message);
        }

        private void OnUpdate(Activity activity)
        {
            Updated?.Invoke(this, activity);
        }

        /// <summary>
        /// Same structure as AnalyzeAsync, but calls each index's RebuildAsync with the current
        /// density and fillFactor.
        /// </summary>
        private async Task RebuildAsync(IndexViewModel[] indexes, CancellationToken ct, bool selected, bool fillFactor = false)
        {
            using (var db = m_dataContextFactory.Create())
            {
                var parentActivity = await CreateParentActivity(ActivityAction.IndexRebuild, indexes, selected);

                db.Activities.Add(parentActivity);
                await db.SaveChangesAsync();
                var activitiesDict = await CreateAllActivities(parentActivity, indexes);
                var activities = activitiesDict.Keys.ToList();
                // Here the parent is marked Working before the children are added, the reverse of
                // AnalyzeAsync; both changes reach the store in the following save.
                parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Working, "Running");
                db.Activities.AddRange(activities);
                await db.SaveChangesAsync();
                RunningActivities = activities;
                OnUpdate(parentActivity);

                var hasFailure = false;
                var hasCanceled = false;
                var hasSuccess = false;
                var hasPause = false;
                var counter = 0;
                
                foreach (var activity in activities)
                {
                    counter++;
                    // The Working state is recorded through ActivityHelper as well as set on the
                    // object, whereas AnalyzeAsync sets only the fields.
                    await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Working, "Running");
                    activity.Result = ActivityResult.Working;
                    activity.StartTime = DateTimeOffset.UtcNow;
                    activity.Message = "Running";
                    OnUpdate(activity);
                    var index = activitiesDict.SingleOrDefault(i => i.Key == activity).Value;

                    if (!ct.IsCancellationRequested)
                    {
                        if (IsPauseRequested)
                        {
                            hasPause = true;
                            activity.EndTime = activity.StartTime;
                            activity.Message = "Paused";
                            activity.Result = ActivityResult.Paused;
                            activity.FragmentationAfter = activity.FragmentationBefore;
                            activity.FragmentsAfter = activity.FragmentsBefore;
                            activity.PagesAfter = activity.PagesBefore;
                            await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Paused, "Paused");
                            if (!PausedActivities.Contains(activity))
                            {
                                PausedActivities.Add(activity);
                            }
                        }
                        else
                        {
                            try
                            {
                                // A failed rebuild is recorded on its child, and the loop
                                // continues with the next index.
                                await index.RebuildAsync(m_scanDensity, fillFactor);
                                hasSuccess = true;
                                activity.Result = ActivityResult.Success;
                                activity.EndTime = DateTimeOffset.UtcNow;
                                activity.Message = "";
                                activity.FragmentationAfter = index.Fragmentation;
                                activity.FragmentsAfter = index.Fragments;
                                activity.PagesAfter = index.Pages;
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Success, "");
                            }
                            catch (Exception ex)
                            {
                                activity.Result = ActivityResult.Failure;
                                activity.EndTime = DateTimeOffset.UtcNow;
                                activity.Message = ex.Message.ToString();
                                activity.FragmentationAfter = index.Fragmentation;
                                activity.FragmentsAfter = index.Fragments;
                                activity.PagesAfter = index.Pages;
                                hasFailure = true;
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Failure, ex.Message.ToString());

                            }
                        }
                    }
                    else
                    {
                        hasCanceled = true;
                        activity.EndTime = activity.StartTime;
                        activity.Message = "Cancelled";
                        activity.Result = ActivityResult.Cancel;
                        activity.FragmentationAfter = activity.FragmentationBefore;
                        activity.FragmentsAfter = activity.FragmentsBefore;
                        activity.PagesAfter = activity.PagesBefore;
                        await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Cancel, "Cancelled");

                    }
                    OnUpdate(activity);
                    // Batch save after every 1001 children, as in AnalyzeAsync.
                    if (counter > 1000)
                    {
                        await db.SaveChangesAsync();
                        counter = 0;
                    }
                }
                
                // Same roll-up as AnalyzeAsync: Paused first, then Failure when nothing succeeded,
                // then Warning for a mix, else Success.
                if (hasPause)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Paused, "");
                }
                else if ((hasCanceled | hasFailure) && !hasSuccess)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, "");
                }
                else if ((hasCanceled | hasFailure) & hasSuccess)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Warning, "");
                }
                else
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Success, "");
                }
                OnUpdate(parentActivity);
                RunningActivities = null;
                await db.SaveChangesAsync();
            }
        }
        
        /// <summary>
        /// Same as RebuildAsync except for the IndexRebuildOnline parent action and the per-index
        /// RebuildOnlineAsync call.
        /// </summary>
        private async Task RebuildOnlineAsync(IndexViewModel[] indexes, CancellationToken ct, bool selected, bool fillFactor = false)
        {
            using (var db = m_dataContextFactory.Create())
            {
                var parentActivity = await CreateParentActivity(ActivityAction.IndexRebuildOnline, indexes, selected);

                db.Activities.Add(parentActivity);
                await db.SaveChangesAsync();
                var activitiesDict = await CreateAllActivities(parentActivity, indexes);
                var activities = activitiesDict.Keys.ToList();
                parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Working, "Running");
                db.Activities.AddRange(activities);
                await db.SaveChangesAsync();
                RunningActivities = activities;
                OnUpdate(parentActivity);

                var hasFailure = false;
                var hasCanceled = false;
                var hasSuccess = false;
                var hasPause = false;
                var counter = 0;
                

                foreach (var activity in activities)
                {
                    counter++;
                    // Status is recorded through ActivityHelper and mirrored on the object before
                    // Updated is raised.
                    await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Working, "Running");
                    activity.Result = ActivityResult.Working;
                    activity.StartTime = DateTimeOffset.UtcNow;
                    activity.Message = "Running";
                    OnUpdate(activity);
                    var index = activitiesDict.SingleOrDefault(i => i.Key == activity).Value;

                    if (!ct.IsCancellationRequested)
                    {
                        if (IsPauseRequested)
                        {
                            hasPause = true;
                            activity.EndTime = activity.StartTime;
                            activity.Message = "Paused";
                            activity.Result = ActivityResult.Paused;
                            activity.FragmentationAfter = activity.FragmentationBefore;
                            activity.FragmentsAfter = activity.FragmentsBefore;
                            activity.PagesAfter = activity.PagesBefore;
                            await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Paused, "Paused");
                            if (!PausedActivities.Contains(activity))
                            {
                                PausedActivities.Add(activity);
                            }
                        }
                        else
                        {
                            try
                            {
                                // Reads the density at this point, so a density stored by a later
                                // job-starting method applies from the next index on.
                                await index.RebuildOnlineAsync(m_scanDensity, fillFactor);
                                hasSuccess = true;
                                activity.Result = ActivityResult.Success;
                                activity.EndTime = DateTimeOffset.UtcNow;
                                activity.Message = "";
                                activity.FragmentationAfter = index.Fragmentation;
                                activity.FragmentsAfter = index.Fragments;
                                activity.PagesAfter = index.Pages;
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Success, "");
                            }
                            catch (Exception ex)
                            {
                                activity.Result = ActivityResult.Failure;
                                activity.EndTime = DateTimeOffset.UtcNow;
                                activity.Message = ex.Message.ToString();
                                activity.FragmentationAfter = index.Fragmentation;
                                activity.FragmentsAfter = index.Fragments;
                                activity.PagesAfter = index.Pages;
                                hasFailure = true;
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Failure, ex.Message.ToString());

                            }
                        }
                    }
                    else
                    {
                        hasCanceled = true;
                        activity.EndTime = activity.StartTime;
                        activity.Message = "Cancelled";
                        activity.Result = ActivityResult.Cancel;
                        activity.FragmentationAfter = activity.FragmentationBefore;
                        activity.FragmentsAfter = activity.FragmentsBefore;
                        activity.PagesAfter = activity.PagesBefore;
                        await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Cancel, "Cancelled");

                    }
                    OnUpdate(activity);
                    if (counter > 1000)
                    {
                        await db.SaveChangesAsync();
                        counter = 0;
                    }
                }
                // Same roll-up order as the other workers.
                if (hasPause)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Paused, "");
                }
                else if ((hasCanceled | hasFailure) && !hasSuccess)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, "");
                }
                else if ((hasCanceled | hasFailure) & hasSuccess)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Warning, "");
                }
                else
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Success, "");
                }
                OnUpdate(parentActivity);
                RunningActivities = null;
                await db.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Same flow as AnalyzeAsync using each index's ReorganizeAsync. The difference is that the
        /// first save after adding the children is guarded.
        /// </summary>
        private async Task ReorganizeAsync(IndexViewModel[] indexes, CancellationToken ct, bool selected)
        {
            
            using (var db = m_dataContextFactory.Create())
            {
                var parentActivity = await CreateParentActivity(ActivityAction.IndexReorganize, indexes, selected);

                db.Activities.Add(parentActivity);
                await db.SaveChangesAsync();
                var activitiesDict = await CreateAllActivities(parentActivity, indexes);
                var activities = activitiesDict.Keys.ToList();
                db.Activities.AddRange(activities);
                parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Working, "Running");
                // If this save fails, the error is logged at Info level and the job carries on
                // with the in-memory activities. The batch and final saves are the next writes
                // through the same context.
                try
                {
                    await db.SaveChangesAsync();
                }
                catch (Exception e)
                {
                    Logger.Info(e.Message);
                }
                RunningActivities = activities;
                OnUpdate(parentActivity);

                var hasFailure = false;
                var hasCanceled = false;
                var hasSuccess = false;
                var hasPause = false;
                var counter = 0;

                foreach (var activity in activities)
                {
                    counter++;
                    activity.Result = ActivityResult.Working;
                    activity.StartTime = DateTimeOffset.UtcNow;
                    activity.Message = "Running";
                    OnUpdate(activity);
                    var index = activitiesDict.SingleOrDefault(i => i.Key == activity).Value;

                    if (!ct.IsCancellationRequested)
                    {
                        if (IsPauseRequested)
                        {
                            hasPause = true;
                            activity.EndTime = activity.StartTime;
                            activity.Message = "Paused";
                            activity.Result = ActivityResult.Paused;
                            activity.FragmentationAfter = activity.FragmentationBefore;
                            activity.FragmentsAfter = activity.FragmentsBefore;
                            activity.PagesAfter = activity.PagesBefore;
                            await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Paused, "Paused");
                            if (!PausedActivities.Contains(activity))
                            {
                                PausedActivities.Add(activity);
                            }
                        }
                        else
                        {
                            try
                            {
                                // Reorganizes with the current density. On success, the after
                                // figures come from the view model once the call completes.
                                await index.ReorganizeAsync(m_scanDensity);
                                hasSuccess = true;
                                activity.Result = ActivityResult.Success;
                                activity.EndTime = DateTimeOffset.UtcNow;
                                activity.Message = "";
                                activity.FragmentationAfter = index.Fragmentation;
                                activity.FragmentsAfter = index.Fragments;
                                activity.PagesAfter = index.Pages;
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Success, "");
                            }
                            catch (Exception ex)
                            {
                                activity.Result = ActivityResult.Failure;
                                activity.EndTime = DateTimeOffset.UtcNow;
                                activity.Message = ex.Message.ToString();
                                activity.FragmentationAfter = index.Fragmentation;
                                activity.FragmentsAfter = index.Fragments;
                                activity.PagesAfter = index.Pages;
                                hasFailure = true;
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Failure, ex.Message.ToString());
                            }
                        }
                    }
                    else
                    {
                        hasCanceled = true;
                        activity.EndTime = activity.StartTime;
                        activity.Message = "Cancelled";
                        activity.Result = ActivityResult.Cancel;
                        activity.FragmentationAfter = activity.FragmentationBefore;
                        activity.FragmentsAfter = activity.FragmentsBefore;
                        activity.PagesAfter = activity.PagesBefore;
                        await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Cancel, "Cancelled");
                    }
                    OnUpdate(activity);
                    // Batch save once the counter passes 1000.
                    if (counter > 1000)
                    {
                        await db.SaveChangesAsync();
                        counter = 0;
                    }
                }
                // The parent result follows the shared precedence: Paused, Failure, Warning,
                // Success.
                if (hasPause)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Paused, "");
                }
                else if ((hasCanceled | hasFailure) && !hasSuccess)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, "");
                }
                else if ((hasCanceled | hasFailure) & hasSuccess)
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Warning, "");
                }
                else
                {
                    parentActivity = await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Success, "");
                }
                OnUpdate(parentActivity);
                RunningActivities = null;
                await db.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Clears the pause flag. Every job-starting method calls it after taking the gate and
        /// before running its worker.
        /// </summary>
        private void ResetPause()
        {
            if (IsPauseRequested)
            {
                IsPauseRequested = false;
            }
        }

        /// <summary>
        /// Replays paused children grouped by parent. A first pass marks every affected parent and
        /// child Pending, so all queued work shows as waiting before any of it runs. A second pass
        /// runs each parent's children through the management service and then rolls up that
        /// parent.
        /// </summary>
        private async Task ResumeActivities(CancellationToken ct)
        {
            using (var db = m_dataContextFactory.Create())
            {
                // Distinct parent ids of the paused children. The parents are loaded from this
                // context, while the children stay the objects held in PausedActivities.
                var ids = PausedActivities.Select(i => i.ParentActivity).ToList().Distinct();
                var parentActivities = db.Activities.Where(i => ids.Contains(i.Id)).ToList();

                foreach (var parentActivity in parentActivities)
                {
                    await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Pending, "");
                    // Children are matched by ParentActivity equal to the parent's Id, so paused
                    // children whose parent row was not loaded are not touched.
                    var childActivities = PausedActivities.Where(i => i.ParentActivity == parentActivity.Id).ToList();
                    foreach (var childActivity in childActivities)
                    {
                        await ActivityHelper.UpdateActivityStatus(childActivity, ActivityResult.Pending, "");

                    }
                }
                foreach (var parentActivity in parentActivities)
                {
                    await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Working, "Running");
                    OnUpdate(parentActivity);
                    var hasFailure = false;
                    var hasCanceled = false;
                    var hasSuccess = false;
                    var hasPause = false;
                    var counter = 0;

                    // Copied into a new list so that removing and re-adding entries of
                    // PausedActivities during the loop does not disturb this iteration.
                    var childActivities = PausedActivities.Where(i => i.ParentActivity == parentActivity.Id)
                        .ToList();
                    foreach (var childActivity in childActivities)
                    {
                        var activity = childActivity;
                        // Matches by name only, taking the first Indices row whose Name equals the
                        // child's Index value. A null result leads to the failure branch further
                        // down.
                        var index =
                        db.Indices.FirstOrDefault(i => i.Name == childActivity.Index);
                        if (index != null)
                        {
                            counter++;
                            await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Working, "Running");
                            activity.Result = ActivityResult.Working;
                            activity.StartTime = DateTimeOffset.UtcNow;
                            activity.Message = "Running";
                            OnUpdate(activity);
                            // Removed before the work, so a child that completes, fails or is
                            // cancelled leaves PausedActivities; only the pause branch puts it
                            // back.
                            PausedActivities.Remove(childActivity);

                            if (!ct.IsCancellationRequested)
                            {
                                // A child paused again gets result Pending with message Paused,
                                // not result Paused, and is re-added for a later ResumeJobs.
                                if (IsPauseRequested)
                                {
                                    hasPause = true;
                                    activity.EndTime = activity.StartTime;
                                    activity.Message = "Paused";
                                    activity.Result = ActivityResult.Pending;
                                    activity.FragmentationAfter = activity.FragmentationBefore;
                                    activity.FragmentsAfter = activity.FragmentsBefore;
                                    activity.PagesAfter = activity.PagesBefore;
                                    await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Pending, "Paused");
                                    if (!PausedActivities.Contains(activity))
                                    {
                                        PausedActivities.Add(activity);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // Uses one management client per child, disposed when that
                                        // child's call returns. The child's stored Action selects
                                        // the operation; the fill-factor variants pass true.
                                        using (var ms = m_managementService.Create())
                                        {
                                            if (childActivity.Action == ActivityAction.IndexAnalyze)
                                            {
                                                OnActivityStarted("Analyzing...");
                                                await ms.AnalyzeIndicesAsync(m_scanDensity, index.Table.Database.ServerId, index.Table.DatabaseId, index.TableId,
                                                    index.Id);
                                            }
                                            else if (childActivity.Action == ActivityAction.IndexReorganize)
                                            {
                                                OnActivityStarted("Reorganizing...");
                                                await ms.ReorganizeIndicesAsync(m_scanDensity, index.Table.Database.ServerId, index.Table.DatabaseId, index.TableId,
                                                    index.Id);
                                            }
                                            else if (childActivity.Action == ActivityAction.IndexRebuild)
                                            {
                                                OnActivityStarted("Rebuilding...");
                                                await ms.RebuildIndicesAsync(m_scanDensity, index.Table.Database.ServerId, index.Table.DatabaseId,
                                                    index.TableId, index.Id, false);
                                            }
                                            else if (childActivity.Action == ActivityAction.IndexRebuildWithFillFactor)
                                            {
                                                OnActivityStarted("Rebuilding...");
                                                await ms.RebuildIndicesAsync(m_scanDensity, index.Table.Database.ServerId, index.Table.DatabaseId,
                                                    index.TableId, index.Id, true);
                                            }
                                            else if (childActivity.Action == ActivityAction.IndexRebuildOnline)
                                            {
                                                OnActivityStarted("Rebuilding...");
                                                await ms.RebuildOnlineIndicesAsync(m_scanDensity, index.Table.Database.ServerId, index.Table.DatabaseId,
                                                    index.TableId, index.Id, false);
                                            }
                                            else if (childActivity.Action == ActivityAction.IndexRebuildOnlineWithFillFactor)
                                            {
                                                OnActivityStarted("Rebuilding...");
                                                await ms.RebuildOnlineIndicesAsync(m_scanDensity, index.Table.Database.ServerId, index.Table.DatabaseId,
                                                    index.TableId, index.Id, true);
                                            }
                                        }

                                        // An Action outside the six handled above makes no call
                                        // and still reaches this success marking. The after
                                        // figures come from the Indices row as loaded before the
                                        // call.
                                        hasSuccess = true;
                                        activity.Result = ActivityResult.Success;
                                        activity.EndTime = DateTimeOffset.UtcNow;
                                        activity.Message = "";
                                        activity.FragmentationAfter = index.Fragmentation;
                                        activity.FragmentsAfter = index.Fragments;
                                        activity.PagesAfter = index.Pages;
                                        await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Success, "");
                                    }
                                    catch (Exception ex)
                                    {
                                        // Unlike the other workers, this one also logs the failure
                                        // with its exception before recording it on the child.
                                        Logger.Error(ex.Message, ex);
                                        activity.Result = ActivityResult.Failure;
                                        activity.EndTime = DateTimeOffset.UtcNow;
                                        activity.Message = ex.Message.ToString();
                                        activity.FragmentationAfter = index.Fragmentation;
                                        activity.FragmentsAfter = index.Fragments;
                                        activity.PagesAfter = index.Pages;
                                        hasFailure = true;
                                        await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Failure, ex.Message.ToString());
                                    }
                                }
                            }
                            else
                            {
                                hasCanceled = true;
                                activity.EndTime = activity.StartTime;
                                activity.Message = "Cancelled";
                                activity.Result = ActivityResult.Cancel;
                                activity.FragmentationAfter = activity.FragmentationBefore;
                                activity.FragmentsAfter = activity.FragmentsBefore;
                                activity.PagesAfter = activity.PagesBefore;
                                await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Cancel, "Cancelled");
                            }
                            OnUpdate(activity);
                            if (counter > 1000)
                            {
                                await db.SaveChangesAsync();
                                counter = 0;
                            }
                        }
                        else
                        {
                            // With no matching index, the child fails with a fixed message and
                            // unchanged after figures, and it counts toward hasFailure in the
                            // roll-up.
                            activity.Result = ActivityResult.Failure;
                            activity.EndTime = DateTimeOffset.UtcNow;
                            activity.Message = "Index does not exist";
                            activity.FragmentationAfter = activity.FragmentationBefore;
                            activity.FragmentsAfter = activity.FragmentsBefore;
                            activity.PagesAfter = activity.PagesBefore;
                            hasFailure = true;
                            await ActivityHelper.UpdateActivityStatus(activity, ActivityResult.Failure, "Index does not exist");

                        }
                    }
                    // Children re-paused in this pass carry Pending, so this test treats them as
                    // not paused and the hasPause branch then sets Paused. For example, one
                    // success and one re-paused child give Paused, while one failure and one
                    // success give Warning.
                    if (childActivities.All(i => i.Result != ActivityResult.Paused))
                    {
                        if (hasPause)
                        {
                            await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Paused, "");
                        }
                        else if ((hasCanceled | hasFailure) && !hasSuccess)
                        {
                            await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, "");
                        }
                        else if ((hasCanceled | hasFailure) & hasSuccess)
                        {
                            await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Warning, "");
                        }
                        else
                        {
                            await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Success, "");
                        }
                    }
                    else
                    {
                        await ActivityHelper.UpdateParentActivityStatus(parentActivity, ActivityResult.Paused, "");
                    }
                    // Each parent is saved, and ActivityFinished raised, as soon as its own
                    // children are done, so subscribers get one notification per parent.
                    OnUpdate(parentActivity);
                    RunningActivities = null;
                    await db.SaveChangesAsync();
                    OnActivityFinished();
                }
            }
        }

        /// <summary>
        /// A fixed one-second delay. Because callers loop on JobAlreadyRunning, a waiting job
        /// starts up to about a second after the gate opens. The delay does not observe any
        /// cancellation token.
        /// </summary>
        private async Task WaitUntilJobFinish()
        {
            await Task.Delay(1000);
        }
    }
}
