/*
 * Collects, for the computed-column processor, each column whose expression was rewritten, paired
 * with its new definition text.
 */
using System.Collections.Generic;

using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    /// <summary>
    /// Defines context for parameterized column name in computed columns.
    /// </summary>
    internal class RefactorParameterInComputedColumnsContext : RefactorContext
    {
        /// <summary>
        /// Pairs of column name and new expression text, in the order they were added; duplicate
        /// names are kept as separate entries.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> m_columnsDefinition;

        internal RefactorParameterInComputedColumnsContext()
        {
            m_columnsDefinition = new List<KeyValuePair<string, string>>();
        }

        internal List<KeyValuePair<string, string>> ColumnsDefinition => m_columnsDefinition;

        internal void AddComputedColumnDefinition(string columnName, string columnDefinition)
        {
            m_columnsDefinition.Add(new KeyValuePair<string, string>(columnName, columnDefinition));
        }

    }
}
