/*
 * The base for the autocomplete hint sources. It holds the mutable hint list and the Updated event
 * that carries change notifications. Subclasses change Hints themselves and then report the change
 * through GenerateUpdateEvents or OnUpdated. Handlers run synchronously on the calling thread.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal abstract class HintDataSource : IHintDataSource
    {
        public event EventHandler<HintCollectionUpdateEventArgs> Updated;
        private List<IHint> m_hints = new List<IHint>();

        internal virtual bool ShowObjectScript
        {
            get { return true; }
        }

        internal List<IHint> Hints
        {
            get { return m_hints; }
            set { m_hints = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public virtual IEnumerable<IHint> GetHints()
        {
            return m_hints;
        }

        /// <summary>
        /// By default a new database description is ignored and no wait handle is given back.
        /// </summary>
        public virtual System.Threading.WaitHandle ChangeDbDescription(SelsaRen.Common.Scripting.DbDescription dbDescription)
        {
            return null;
        }

        /// <summary>
        /// Raises Modified with a null hint list, so handlers must accept null to mean that nothing
        /// specific changed.
        /// </summary>
        internal void RefilterDataSource()
        {
            OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Modified, null));
        }

        /// <summary>
        /// Fires up to three events in a fixed order: deleted, added, modified. Empty lists are
        /// skipped, so nothing is raised when all three are empty.
        /// </summary>
        internal void GenerateUpdateEvents(List<IHint> modifiedHints, List<IHint> deletedHints, List<IHint> addedHints)
        {
            if (deletedHints.Count > 0)
            {
                OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, deletedHints));
            }

            if (addedHints.Count > 0)
            {
                OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, addedHints));
            }

            if (modifiedHints.Count > 0)
            {
                OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Modified, modifiedHints));
            }
        }

        internal void OnUpdated(HintCollectionUpdateEventArgs args)
        {
            if (Updated != null)
            {
                Updated(this, args);
            }
        }
    }
}
