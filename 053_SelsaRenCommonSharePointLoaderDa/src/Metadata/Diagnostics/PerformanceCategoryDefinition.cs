/*
 * Describes one performance counter category as a persisted item: its name and localized name, the
 * counter and instance names, whether all instances are monitored, and the owning provider's name.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public class PerformanceCategoryDefinition : PersistedBaseItem
    {
        #region Constructors
        internal PerformanceCategoryDefinition(object spObject) : base(spObject) { }
        #endregion
        #region Properties
        public string CategoryName { get; internal set; }


        public List<String> CounterNames { get; internal set; }


        /// <summary>
        /// The class does not link InstanceNames to MonitorAllInstances; each is set on its own
        /// through an internal setter.
        /// </summary>
        public List<String> InstanceNames { get; internal set; }


        public string LocalizedCategoryName { get; internal set; }


        public bool MonitorAllInstances { get; internal set; }


        public string ProviderName { get; internal set; }
        #endregion


    }
}
