/*
 * Records, for each computed column this refactor is run on, the names of the columns its
 * expression refers to, and stores them in the dictionary of a shared
 * ComputedColumnsDependenciesContext passed in as the global context. Format first resets the
 * per-call list, then runs the base class's ProcessExpressions over the token, while
 * ProcessColumn, overridden here, appends each column it is given. Format then files that list
 * under the computed column's own name.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tables;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Computed column formatter with column dependency
    /// </summary>
    internal class ColumnDependencyOfComputedColumnsRefactor : SmartRenameColumnComputedColumns
    {
        /// <summary>
        /// Terminal id of the column name token
        /// </summary>
        private const int ColumnIdTerminal = 2398;

        /// <summary>
        /// Computed columns dependencies context
        /// </summary>
        private ComputedColumnsDependenciesContext m_computedColumnsDependenciesContext;

        /// <summary>
        /// Computed column dependency
        /// </summary>
        private List<string> m_dependenciesColumns = new List<string>();

        /// <summary>
        /// Class consctructor
        /// </summary>
        /// <param name="logger">Logger</param>
        public ColumnDependencyOfComputedColumnsRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Collects the columns the computed column depends on.
        /// </summary>
        protected override void Format(Token token, RefactorContext refactorContextSettings,
                                       Common.Refactoring.Refactors.GlobalRefactorContext globalRefactorContext)
        {
            // Any other context type makes the call a no-op, so data is recorded only when the
            // refactor runs with a ComputedColumnsDependenciesContext.
            m_computedColumnsDependenciesContext = globalRefactorContext as ComputedColumnsDependenciesContext;
            if (m_computedColumnsDependenciesContext == null)
            {
                return;
            }

            // A fresh list is needed on every call because the list object itself is stored in the
            // dictionary below. Clearing and reusing it would change an entry already filed for an
            // earlier column.
            m_dependenciesColumns = new List<string>();
            ProcessExpressions(token.AsNonterminal);
            // The computed column's own name comes from a direct child with the ColumnIdTerminal
            // id, not from nested tokens.
            var columnName = ObjectName.GetObjectName(token.AsNonterminal.FindTokenNonRecursive(new[] { ColumnIdTerminal }));
            // A computed column that refers to no columns gets no dictionary entry at all.
            if (m_dependenciesColumns.Count > 0)
            {
                List<string> columns;
                // Keys use the dictionary's default comparer, so names that differ only in case
                // are separate entries. An existing entry is extended without removing duplicates:
                // existing [a] plus found [a, b] gives [a, a, b].
                if (m_computedColumnsDependenciesContext.ColumnsDependencies.TryGetValue(columnName.Name, out columns))
                {
                    columns.AddRange(m_dependenciesColumns);
                }
                else
                {
                    m_computedColumnsDependenciesContext.ColumnsDependencies.Add(columnName.Name, m_dependenciesColumns);
                }
            }
        }

        /// <summary>
        /// Process column
        /// </summary>
        /// <param name="column">Column</param>
        internal override void ProcessColumn(Token column)
        {
            // Appends to the list Format created for the current computed column, so it relies on
            // Format having reset m_dependenciesColumns first.
            ObjectName columnName = ObjectName.GetObjectName(column);
            m_dependenciesColumns.Add(columnName.Name);
        }
    }
}
