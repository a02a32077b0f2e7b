/*
 * Wraps developer dashboard settings, passing them to PersistedBaseItem, and exposes tracked event
 * names, the auto launch switch, the display level, the required permissions and the user scripts.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class DeveloperDashboardSettings : PersistedBaseItem
    {
        public DeveloperDashboardSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public IList<string> AdditionalEventsToTrack { get; internal set; }

        public bool AutoLaunchEnabled { get; internal set; }

        /// <summary>
        /// Internal and marked Ignore and ExcludeFromCodeCoverage, which sets it apart from the
        /// public settings around it.
        /// </summary>
        [ExcludeFromCodeCoverage, Ignore]
        internal List<DiagnosticsCondition> DiagnosticsConditions { get; set; }

        /// <summary>
        /// DisplayLevel is the only property here with a public setter.
        /// </summary>
        public DeveloperDashboardLevel DisplayLevel { get; set; }

        public BasePermissions RequiredPermissions { get; internal set; }

        public IList<string> UserScripts { get; internal set; }
        
        #endregion
    }
}
