/*
 * Adds to WindowsServiceInstance two flags: whether this timer service instance may run content
 * database jobs and whether it may run service jobs. Both are set through internal setters.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Management;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Services.Instances
{
    public class TimerServiceInstance : WindowsServiceInstance
    {
        #region constructor
        internal TimerServiceInstance(Object spObject) : base(spObject) { }
        #endregion
        #region Properties
        public bool AllowContentDatabaseJobs { get; internal set; }


        public bool AllowServiceJobs { get; internal set; }

        #endregion


    }
}
