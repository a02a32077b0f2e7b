/*
 * Narrows the child list of one hint by a partial name, and restores the full list once the parent
 * is checked. Filter is the entry point: it either resets an earlier filter or matches the
 * children. Matched or reset children go back through the hint's UpdateHintCollection. IsFiltered
 * records whether a filtered set is currently applied.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class ColumnHintsFilter
    {
        private readonly BaseHint m_hint;

        public ColumnHintsFilter(BaseHint hint)
        {
            m_hint = hint;
        }

        #region Properties

        internal bool IsFiltered
        {
            get;
            set;
        }
        #endregion Properties

        #region Methods (internal)

        /// <summary>
        /// A checked parent always returns true; otherwise the result is whether any loaded child
        /// matched.
        /// </summary>
        public bool Filter(bool isParentChecked, string partialName, string unquotedName)
        {
            if (isParentChecked)
            {
                // A reset is sent only when a filter was applied earlier and there are children to
                // restore.
                if (IsFiltered)
                {
                    if (m_hint.Childs.Count > 0)
                    {
                        ResetFilteredColumns();
                    }
                }
                return true;
            }
            return FilterColumns(partialName, unquotedName);
        }

        private void ResetFilteredColumns()
        {
            m_hint.UpdateHintCollection(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.ResetFilteredChilds, m_hint.Childs));
            IsFiltered = false;
        }

        /// <summary>
        /// Returns false without touching the collection when the children are not loaded yet or
        /// none match.
        /// </summary>
        private bool FilterColumns(string partialName, string unquotedName)
        {
            if (!m_hint.ChildsAreLoaded)
            {
                return false;
            }

            List<IHint> matchedChilds = CheckChildsOnPartialName(partialName, unquotedName);
            // With no match, the previous collection and IsFiltered stay as they were.
            if (matchedChilds.Count > 0)
            {
                m_hint.UpdateHintCollection(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.FilteredChilds, matchedChilds));
                IsFiltered = true;
            }
            return matchedChilds.Count > 0;
        }

        private List<IHint> CheckChildsOnPartialName(string partialName, string unquotedName)
        {
            List<IHint> matchedChilds = new List<IHint>();

            foreach (IHint child in m_hint.Childs)
            {
                // Children that are not BaseHint can never match.
                BaseHint hintBase = child as BaseHint;
                if (hintBase != null && hintBase.CheckOnPartialName(partialName, unquotedName))
                {
                    matchedChilds.Add(hintBase);
                }
            }

            return matchedChilds;
        }
        #endregion
    }
}
