/*
 * Extends WindowsService for the timer service, reading its lock-refresh and sweep schedules in
 * the constructor and keeping job definitions separate from topology. LoadTopology only forwards
 * to the inherited loader. JobDefinitions starts empty and is filled only when LoadJobDefinitions
 * is called.
 */
using Microsoft.SharePoint.Administration;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class TimerService : WindowsService
    {
        #region Constructors

        public TimerService(object spObject) : base(spObject)
        {

            // With null, the schedules stay unset; any non-null object must be an SPTimerService,
            // or the direct cast throws InvalidCastException.
            if(spObject != null)
            {
                SPTimerService ts = (SPTimerService)spObject;

                LockRefreshSchedule = ScheduleHelper.InitializeSchedule(ts.LockRefreshSchedule);
                SweepSchedule = ScheduleHelper.InitializeSchedule(ts.SweepSchedule);
            }
            // Set after the base constructor, so JobDefinitions is an empty list rather than null
            // until LoadJobDefinitions runs.
            JobDefinitions = new List<JobDefinition>();

        }
        #endregion

        #region Properties
        [System.Obsolete]
        [Ignore]
        public Schedule InitialSweepSchedule { get; internal set; }
        [Topology]
        [Ignore]
        public override List<JobDefinition> JobDefinitions { get; internal set; }
        [Ignore]
        public Schedule LockRefreshSchedule { get; internal set; }
        [Ignore]
        public Schedule SweepSchedule { get; internal set; }

        #endregion

        #region Functions

        /// <summary>
        /// Replaces the whole list with the one that ServiceHelper.InitJobDefinitions builds;
        /// LoadTopology does not call this method.
        /// </summary>
        public void LoadJobDefinitions(object spObject)
        {
            JobDefinitions = ServiceHelper.InitJobDefinitions(spObject);
        }

        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject);
        }

        #endregion

    }
}
