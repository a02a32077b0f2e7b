/*
 * Base for every hint source. It owns the Hints list and the Updated event. Subclasses change
 * Hints, then report the change through GenerateUpdateEvents or OnUpdated, and listeners get a
 * separate event per kind of change.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal abstract class HintDataSource : IHintDataSource
    {
        #region Events, Delegates
        public event EventHandler<HintCollectionUpdateEventArgs> Updated;

        #endregion

        #region Methods

        /// <summary>
        /// A flag subclasses may override; GlobalAliasHintDataSource turns it off.
        /// </summary>
        internal virtual bool ShowObjectScript => true;

        #endregion

        #region IHintDataSource

        public virtual WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            return null;
        }


        /// <summary>
        /// Returns the live list, not a copy; CustomHintDataSourceWithLock overrides this to return
        /// a snapshot.
        /// </summary>
        public virtual IEnumerable<IHint> GetHints()
        {
            return Hints;
        }

        #endregion

        #region Properties

        internal List<IHint> Hints { get; set; } = new List<IHint>();

        #endregion

        #region Methods

        /// <summary>
        /// Raises up to three events in the order Deleted, Added, Modified, skipping any whose list
        /// is empty.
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
            Updated?.Invoke(this, args);
        }

        internal void RefilterDataSource()
        {
            // A Modified event with a null list asks listeners to refilter without naming any
            // hints.
            OnUpdated(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Modified, null));
        }
        #endregion
    }
}
