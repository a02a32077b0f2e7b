/*
 * Base class for trackers that turn Object Explorer notifications into ItemAdded and ItemRemoved
 * events. Subclasses do the subscribing in AttachEvents and raise the events through the protected
 * On methods. Those methods do nothing when no handler is attached.
 */
using System;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.Threading;

namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    internal abstract class NodeTrackerBase
    {
        public abstract void AttachEvents(object dte);

        internal ManualResetEventSlim ResetEvent { get { return s_resetEvent; } }

        /// <summary>
        /// Static, so one event object, created unset, is shared by every tracker instance of every
        /// subclass.
        /// </summary>
        private static readonly ManualResetEventSlim s_resetEvent = new ManualResetEventSlim(false);

        public event EventHandler<NodesChangedEventArgs> ItemAdded;
        public event EventHandler<NodesChangedEventArgs> ItemRemoved;

        protected void OnItemAdded(NodesChangedEventArgs args)
        {
            if (ItemAdded != null)
            {
                ItemAdded(this, args);
            }
        }

        protected void OnItemRemoved(NodesChangedEventArgs args)
        {
            if (ItemRemoved != null)
            {
                ItemRemoved(this, args);
            }
        }
    }
}
