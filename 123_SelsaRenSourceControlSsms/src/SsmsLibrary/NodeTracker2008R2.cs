/*
 * Subscribes to the Object Explorer node events of the context service and hands them to the base
 * tracker. Added and removed nodes lead to a metadata update. Refreshed nodes lead to a refresh
 * notification and, if Utility.RefreshActionCenter is set, to the RefreshActionCenter event.
 * Changed nodes are received but cause no work. Nothing is tracked until AttachEvents has run, and
 * its dte argument is not read.
 */
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    internal class NodeTracker2008R2 : NodeTrackerBase
    {
        /// <summary>
        /// Raised only from the refresh handler, and only when Utility.RefreshActionCenter is true
        /// and at least one handler is attached.
        /// </summary>
        public delegate void RefreshActionCenterHandler();
        public event RefreshActionCenterHandler RefreshActionCenter;

        public override void AttachEvents(object dte)
        {
            var contextService = Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ServiceProvider.GetService(typeof(Microsoft.SqlServer.Management.IContextService)) as Microsoft.SqlServer.Management.IContextService;
            INavigationContextProvider oeProvider = contextService.ObjectExplorerContext;
            // Each call adds one more handler to each event, so calling AttachEvents twice makes
            // every event reach these handlers twice.
            oeProvider.ItemsAdded.Event += ItemsAdded_Event;
            oeProvider.ItemsChanged.Event += ItemsChanged_Event;
            oeProvider.ItemsRefreshed.Event += ItemsRefreshed_Event;
            oeProvider.ItemsRemoved.Event += ItemsRemoved_Event;
        }

        private void ItemsRemoved_Event(object sender, NodesChangedEventArgs args)
        {
            OnNeedUpdateMetadata(args.ChangedNodes);
        }

        /// <summary>
        /// Changes to existing nodes are received here but trigger no metadata update.
        /// </summary>
        private void ItemsChanged_Event(object sender, NodesChangedEventArgs args)
        {
        }

        private void ItemsAdded_Event(object sender, NodesChangedEventArgs args)
        {
            OnNeedUpdateMetadata(args.ChangedNodes);
        }

        private void ItemsRefreshed_Event(object sender, NodesChangedEventArgs args)
        {
            OnNodesRefreshed(args.ChangedNodes);
            // The null test skips the call when nobody has subscribed, since invoking an event
            // with no handlers would throw.
            if (Utility.RefreshActionCenter && RefreshActionCenter != null)
            {
                RefreshActionCenter();
            }
        }
    }
}
