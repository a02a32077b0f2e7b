/*
 * Listens to Object Explorer's item notifications and passes them on to the base class. It gets
 * the context service from the SSMS service cache and attaches four handlers. Add and remove
 * notifications go out through the base class events. Change and refresh notifications are
 * received and dropped. Nothing is forwarded until AttachEvents has run, and the dte argument is
 * not used here.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.UnitTest.Ssms.SsmsLibrary; 
using static Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache;
using Microsoft.SqlServer.Management;
using System.Data.SqlClient;
using System.Windows.Forms;
using SelsaRen.UnitTest.Utility;

namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    class NodeTracker2008R2 : NodeTrackerBase
    {
        public override void AttachEvents(object dte)
        {
            // The `as` cast followed by member access throws NullReferenceException if the context
            // service is not available, so this must run once the SSMS services exist.
            INavigationContextProvider navContext = (ServiceProvider.GetService(typeof(IContextService)) as IContextService).ObjectExplorerContext;
            navContext.ItemsAdded.Event += new NodesChangedEventHandler(this.ItemsAdded_Event);
            navContext.ItemsChanged.Event += new NodesChangedEventHandler(this.ItemsChanged_Event);
            navContext.ItemsRefreshed.Event += new NodesChangedEventHandler(this.ItemsRefreshed_Event);
            navContext.ItemsRemoved.Event += new NodesChangedEventHandler(this.ItemsRemoved_Event);
        }

        private void ItemsRemoved_Event(object sender, NodesChangedEventArgs args)
        {
            OnItemRemoved(args);
        }
        /// <summary>
        /// Empty handler, so subscribers of the base class never hear about changed items.
        /// </summary>
        private void ItemsChanged_Event(object sender, NodesChangedEventArgs args)
        {
        }

        private void ItemsAdded_Event(object sender, NodesChangedEventArgs args)
        {
            OnItemAdded(args);
        }

        /// <summary>
        /// Empty handler, so refreshes of a subtree reach no subscriber.
        /// </summary>
        private void ItemsRefreshed_Event(object sender, NodesChangedEventArgs args)
        {
        }
    }
}
