/*
 * Attaches a subclass's ProcessToken to one GoBlockChangesTrackerSingle. Initialize registers it,
 * publishes the tracker under TrackerLock and starts its work; Free detaches the current tracker.
 */
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public abstract class ChangesTrackerHandler
    {
        internal GoBlockChangesTrackerSingle ChangesTracker { get; set; }

        internal object TrackerLock { get; } = new object();

        internal void Free(GoBlockChangesTrackerSingle.InitializeFreeChangesTrackerEventsHandler eventsHandler)
        {
            GoBlockChangesTrackerSingle oldChangesTracker;
            // The tracker is swapped out under the lock, but the events handler and the removal
            // run outside it, so a concurrent Free sees null and does nothing.
            lock (TrackerLock)
            {
                oldChangesTracker = ChangesTracker;
                ChangesTracker = null;
            }
            if (oldChangesTracker != null)
            {
                if (eventsHandler != null)
                {
                    eventsHandler(oldChangesTracker);
                }
                oldChangesTracker.RemoveTokenProcessor(ProcessToken);
            }
        }

        internal void Initialize(GoBlockChangesTrackerSingle changesTracker, GoBlockChangesTrackerSingle.InitializeFreeChangesTrackerEventsHandler eventsHandler)
        {
            lock (m_initializationLock)
            {
                // The processor is registered before the tracker is published. The initialization
                // lock keeps two Initialize calls from interleaving.
                changesTracker.AddTokenProcessor(ProcessToken, eventsHandler);

                lock (TrackerLock)
                {
                    ChangesTracker = changesTracker;
                    ChangesTracker.StartWork();
                }
            }
        }       

        protected abstract void ProcessToken(Token token);
       
        private readonly object m_initializationLock = new object();
    }
}
