/*
 * Records defragmentation activities in the Activities table as a two-level tree: one parent row
 * per run and one child row per index. A parent must exist before its children, because
 * CreateActivity copies the parent's Action, Initiator and Id. The status methods then set a start
 * time when an activity is marked Working, and an end time for any other result. Each method opens
 * and disposes its own data context from the factory, so the entities it returns are detached, and
 * updates reload the row by Id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.Agent
{
    public class ActivityFactory
    {
        private readonly IDataContextFactory m_dataContextFactory;
        private readonly IIndexManager m_indexManager;

        public ActivityFactory()
        {
        }

        public ActivityFactory(IDataContextFactory dataContextFactory, IIndexManager indexManager)
        {
            m_dataContextFactory = dataContextFactory;
            m_indexManager = indexManager;
        }

        /// <summary>
        /// Builds a child row from the parent and the index's current state, walking Index, Table,
        /// Database and Server for the names. The "before" metrics come from the Index as passed,
        /// and the row starts as Pending. The object is built inside Task.Run and then saved in its
        /// own context.
        /// </summary>
        public async Task<Activity> CreateActivity(Activity parentActivity, Index index)
        {
            var action = parentActivity.Action;

            var activity = await Task.Run(
                () =>
                    {
                        return new Activity()
                        {
                            Action = parentActivity.Action,
                            Initiator = parentActivity.Initiator,
                            Index = index.Name,
                            Table = index.Table.Name,
                            Database = index.Table.Database.Name,
                            Server = index.Table.Database.Server.Name,
                            FragmentationBefore = index.Fragmentation,
                            PagesBefore = index.Pages,
                            FragmentsBefore = index.Fragments,
                            Result = ActivityResult.Pending,
                            ParentActivity = parentActivity.Id,
                            Message = "Pending"
                        };
                    });

            // Add activity
            using (var db = m_dataContextFactory.Create())
            {
                db.Activities.Add(activity);
                await db.SaveChangesAsync();
            }

            return activity;
        }
        /// <summary>
        /// Server, Database, Table and Index are set to the placeholder "Selected" because a parent
        /// covers many indexes. StartTime is set at creation, and ParentActivity is 0, where
        /// children carry the parent's Id.
        /// </summary>
        public async Task<Activity> CreateParent(ActivityAction action, ActivityInitiator initiator)
        {
            var activity = new Activity()
            {
                Action = action,
                Initiator = initiator,
                Index = "Selected",
                Table = "Selected",
                Database = "Selected",
                Server = "Selected",
                StartTime = DateTimeOffset.UtcNow,
                Result = ActivityResult.Pending,
                Message = "Pending",
                ParentActivity = 0
            };

            // Add activity
            using (var db = m_dataContextFactory.Create())
            {
                db.Activities.Add(activity);
                await db.SaveChangesAsync();
            }

            return activity;
        }

        /// <summary>
        /// The row must already be stored: FirstOrDefault returns null for an unknown Id and the
        /// next line would then throw. The entity returned comes from a context that has already
        /// been disposed.
        /// </summary>
        public async Task<Activity> UpdateParentActivityStatus(Activity activity, ActivityResult result, string message = "")
        {
            using (var db = m_dataContextFactory.Create())
            {
                var updateActivity = db.Activities.FirstOrDefault(i => i.Id == activity.Id);

                updateActivity.Result = result;
                updateActivity.Message = message;

                // Working stamps StartTime. Any other result stamps EndTime and zeroes every
                // "after" metric, since a parent has no single index to measure.
                if (result == ActivityResult.Working)
                {
                    updateActivity.StartTime = DateTimeOffset.UtcNow;
                }
                else
                {
                    updateActivity.EndTime = DateTimeOffset.UtcNow;
                    updateActivity.PagesAfter = 0;
                    updateActivity.FragmentationAfter = 0;
                    updateActivity.FragmentsAfter = 0;
                }

                await db.SaveChangesAsync();

                return updateActivity;
            }
        }

        /// <summary>
        /// The stored row takes Result, Message and Action from the caller's object, so a changed
        /// Action on the passed activity is persisted too.
        /// </summary>
        public async Task UpdateActivityStatus(Activity activity, ActivityResult result, string message = "")
        {
            using (var db = m_dataContextFactory.Create())
            {
                var _activity = db.Activities.FirstOrDefault(i => i.Id == activity.Id);

                _activity.Result = result;
                _activity.Message = message;
                _activity.Action = activity.Action;


                // For a final result, the "after" metrics are copied from the passed activity, so
                // the caller must fill FragmentationAfter, FragmentsAfter and PagesAfter before
                // calling.
                if (result == ActivityResult.Working)
                {
                    _activity.StartTime = DateTimeOffset.UtcNow;
                }
                else
                {
                    if (result == ActivityResult.Success)
                        _activity.EndTime = DateTimeOffset.UtcNow;

                    _activity.EndTime = DateTimeOffset.UtcNow;
                    _activity.FragmentationAfter = activity.FragmentationAfter;
                    _activity.FragmentsAfter = activity.FragmentsAfter;
                    _activity.PagesAfter = activity.PagesAfter;
                }

                await db.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Shorthand for a parent whose action and initiator are both Policy.
        /// </summary>
        public async Task<Activity> CreateParentActivity()
        {
            return await CreateParent(ActivityAction.Policy, ActivityInitiator.Policy);
        }
    }
}
