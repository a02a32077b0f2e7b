using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    [SuppressMessage("?", "S3963:Inline type initializers", Justification = "Static constuctor specified because SharePoint API property called in the constructor")]
    public class JobDefinition : PersistedBaseItem
    {
        internal JobDefinition(object spObject) : base(spObject)
        {
            if (spObject != null)
            {
                // The direct cast throws InvalidCastException for any non-null object that is not
                // an SPJobDefinition.
                var spJobDefinition = (SPJobDefinition)spObject;
                Schedule = ScheduleHelper.InitializeSchedule(spJobDefinition.Schedule);
                // DefaultSchedule is looked up by reflection and is public only, so if the job
                // type has no such property, DefaultSchedule stays null.
                PropertyInfo defaultSchedulePropertyInfo = spObject.GetType().GetProperty("DefaultSchedule");
                if (defaultSchedulePropertyInfo != null)
                {
                    // This cast assumes the property returns an SPSchedule or null. Any other type
                    // throws InvalidCastException.
                    var spDefaultSchedule =
                        (SPSchedule)defaultSchedulePropertyInfo.GetValue(spObject, null);
                    DefaultSchedule = ScheduleHelper.InitializeSchedule(spDefaultSchedule);
                }
            }
        }

        /// <summary>
        /// If they exist, default schedules for the service job definition (SPJobDefinition.DefaultSchedule)
        /// </summary>
        [Ignore]
        [ExcludeFromCodeCoverage]
        public Schedule DefaultSchedule
        {
            get; internal set;
        }


        /// <summary>
        /// Gets a collection of past executions of the job definition. (SPJobDefinition.HistoryEntries)
        /// </summary>
        [Topology]
        [Ignore]
        [ExcludeFromCodeCoverage]
        public List<JobHistory> HistoryEntries
        {
            get; internal set;
        }

        /// <summary>
        /// Specifies whether the job definition is disabled.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool IsDisabled
        {
            get; internal set;
        }


        /// <summary>
        /// Gets the last date and time that the job definition was run (SPJobDefinition.LastRunTime)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public System.DateTime LastRunTime
        {
            get; internal set;
        }

        /// <summary>
        /// Specifies whether the job definition can be run by multiple servers. (SPJobDefinition)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JobLockType LockType
        {
            get; internal set;
        }


        /// <summary>
        /// Specifies whether recommendations are enabled for the job definition.
        /// </summary>
        [Ignore]
        [ExcludeFromCodeCoverage]
        public bool RecommendationsSecurityTrimmingEnabled
        {
            get; internal set;
        }

        /// <summary>
        /// Gets the job schedule.
        /// </summary>
        [Ignore]
        [ExcludeFromCodeCoverage]
        public Schedule Schedule
        {
            get; internal set;
        }

        // Specifies the server that the job definition should be run on.
        [Topology]
        [ExcludeFromCodeCoverage]
        public ServerMetadata Server
        {
            get; internal set;
        }

        /// <summary>
        /// Gets the service that the job definition belongs to.
        /// </summary>
        [Topology]
        [Ignore]
        [ExcludeFromCodeCoverage]
        public ServiceMetadata Service
        {
            get; internal set;
        }

        /// <summary>
        /// Specifies the title of the job definition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string Title
        {
            get; internal set;
        }

        /// <summary>
        /// Specifies the web application that the job definition should be run on.
        /// </summary>
        [Topology]
        [ExcludeFromCodeCoverage]
        public WebApplicationMetadata WebApplication
        {
            get; internal set;
        }

        /// <summary>
        /// Always replaces HistoryEntries with a new list, so entries from an earlier call are
        /// dropped. The job is looked up again in the local farm by Id.
        /// </summary>
        public void LoadJobHistoryEntries()
        {
            // The list is created before the lookup, so a missing job leaves an empty list rather
            // than null.
            HistoryEntries = new List<JobHistory>();
            var spJob = SPFarm.Local.TimerService.JobDefinitions[Id];
            if (spJob != null && spJob.HistoryEntries != null)
            {
                foreach (SPJobHistory item in spJob.HistoryEntries)
                {
                    HistoryEntries.Add(new JobHistory(item));
                }
            }
        }

        /// <summary>
        /// The base topology is loaded first, then the owning service is resolved. This cast also
        /// requires an SPJobDefinition.
        /// </summary>
        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject);
            var spJobDefinition = (SPJobDefinition) spObject;
            Service = ServiceHelper.ResolveService(spJobDefinition.Service);
        }
    }
}
