/*
 * Connects the Object Explorer event provider to the update routines of NodeTrackerBase. Added and
 * removed nodes lead to OnNeedUpdateMetadata, refreshed nodes lead to OnNodesRefreshed, and
 * selection changes are received but ignored. AttachEvents has to run before any of these handlers
 * fire.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    class NodeTracker2005 : NodeTrackerBase
    {
        public override void AttachEvents()
        {
            // Each call adds another set of handlers, so calling AttachEvents twice makes every
            // event run its routine twice.
            IObjectExplorerService oes  = ServiceCache.GetObjectExplorer();
            IObjectExplorerEventProvider prov = (IObjectExplorerEventProvider)oes.GetService(typeof(IObjectExplorerEventProvider));
            prov.NodesAdded     += new NodesChangedEventHandler(eventProvider_NodesAdded);
            prov.NodesRefreshed += new NodesChangedEventHandler(provider_NodesRefreshed);
            prov.NodesRemoved   += new NodesChangedEventHandler(provider_NodesRemoved);
            prov.SelectionChanged += new NodesChangedEventHandler(provider_SelectionChanged);
        }

        private void eventProvider_NodesAdded(object sender, NodesChangedEventArgs args)
        {
            OnNeedUpdateMetadata(args.ChangedNodes);
        }

        private void provider_NodesRefreshed(object sender, NodesChangedEventArgs args)
        {
            OnNodesRefreshed(args.ChangedNodes);
        }

        private void provider_NodesRemoved(object sender, NodesChangedEventArgs args)
        {
            OnNeedUpdateMetadata(args.ChangedNodes);
        }

        private void provider_SelectionChanged(object sender, NodesChangedEventArgs args)
        {
        }
    }
}
