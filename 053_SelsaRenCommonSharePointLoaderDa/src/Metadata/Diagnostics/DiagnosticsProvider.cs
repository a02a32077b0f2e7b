/*
 * Extends JobDefinition from the TimerJobs namespace with the settings of one diagnostics
 * provider: performance categories, table columns, data store, default SQL trace filters, event
 * lists and trace level. The constructor only passes the object to the base class, so every list
 * stays null until loading code fills it.
 */
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public class DiagnosticsProvider : JobDefinition
    {
        internal DiagnosticsProvider(object provider) : base(provider)
        { }


        #region Properties
        public bool CanRenameOnRestore { get; internal set; }


        public List<PerformanceCategoryDefinition> Categories { get; internal set; }


        public List<ColumnDefinition> Columns { get; internal set; }


        public DiagnosticDataStore DataStore { get; internal set; }


        public List<SqlTraceFilter> DefaultFilters { get; internal set; }


        public List<PersistedBaseItem> EventCollectionSettings { get; internal set; }


        /// <summary>
        /// Events appear twice, as string ids in ExcludedEventIDs and as ushort values in
        /// ExcludedEvents; the included lists are split the same way.
        /// </summary>
        public List<string> ExcludedEventIDs { get; internal set; }


        public List<ushort> ExcludedEvents { get; internal set; }


        public List<string> IncludedEventIDs { get; internal set; }


        public List<ushort> IncludedEvents { get; internal set; }


        public TraceSeverity Level { get; internal set; }


        public List<ColumnDefinition> MonitoredScopeDiagnosticsDataColumns { get; internal set; }


        #endregion

    }
}
