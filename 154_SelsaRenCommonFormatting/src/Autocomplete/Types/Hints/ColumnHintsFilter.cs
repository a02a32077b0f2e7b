using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    /// <summary>
    /// Lets a parent hint pass filtering through its children: it passes when any loaded child
    /// matches the typed text, and it then tells the data source which children to show.
    /// </summary>
    internal class ColumnHintsFilter
    {
        /// <summary>
        /// Hint
        /// </summary>
        private readonly BaseHint m_hint;

        /// <summary>
        /// ColumnHintsFilter constructor
        /// </summary>
        /// <param name="hint">hint</param>
        public ColumnHintsFilter(BaseHint hint)
        {
            m_hint = hint;
        }

        /// <summary>
        /// Object child is or not filtered
        /// </summary>
        internal bool IsFiltered { get; set; }

        /// <summary>
        /// Filtering child column.
        /// </summary>
        /// <param name="isParentChecked">if is <value>true</value> parent hint is checked by partial name</param>
        /// <param name="partialName">partial name</param>
        /// <param name="unquotedName">unquoted partial name.</param>
        /// <returns>if value is <value>true</value> means that hint is passing filter, <value>false</value> otherwise</returns>
        public bool Filter(bool isParentChecked, string partialName, string unquotedName)
        {
            if (isParentChecked)
            {
                // When the parent itself matches, any earlier narrowing to matching children is
                // undone, so that all children show again.
                if (IsFiltered && m_hint.Childs.Count > 0)
                {
                    ResetFilteredColumns();
                }
                return true;
            }
            return FilterColumns(partialName, unquotedName);
        }

        /// <summary>
        /// Check if is child has partial name
        /// </summary>
        /// <param name="partialName">entered object name part</param>
        /// <param name="unquotedName">indicated whether partial name is adequately quoted value for full name</param>
        /// <returns>IHint list</returns>
        private List<IHint> CheckChildsOnPartialName(string partialName, string unquotedName)
        {
            List<IHint> list = new List<IHint>();
            foreach (IHint child in m_hint.Childs)
            {
	            // Children that are not BaseHint are skipped.
	            if (child is BaseHint baseHint && baseHint.CheckOnPartialName(partialName, unquotedName))
                {
                    list.Add(baseHint);
                }
            }
            return list;
        }

        /// <summary>
        /// Filter columns by entered object name part
        /// </summary>
        /// <param name="partialName">entered object name part</param>
        /// <param name="unquotedName">indicated whether partial name is adequately quoted value for full name</param>
        /// <returns>true in case of successful filtering, otherwise false</returns>
        private bool FilterColumns(string partialName, string unquotedName)
        {
            // Before the children have loaded, the hint fails the filter instead of waiting for
            // them.
            if (!m_hint.ChildsAreLoaded)
            {
                return false;
            }

            List<IHint> list = CheckChildsOnPartialName(partialName, unquotedName);

            // The data source is notified only when something matched. On no match, IsFiltered
            // keeps its earlier value.
            if (list.Count > 0)
            {
                m_hint.UpdateHintCollection(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.FilteredChilds, list));
                IsFiltered = true;
            }

            return (list.Count > 0);
        }

        /// <summary>
        /// Resets filtered childs to all childs
        /// </summary>
        private void ResetFilteredColumns()
        {
            // Calls Childs.Count, so this runs only once the children have been loaded.
            m_hint.UpdateHintCollection(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.ResetFilteredChilds, m_hint.Childs));
            IsFiltered = false;
        }
    }
}
