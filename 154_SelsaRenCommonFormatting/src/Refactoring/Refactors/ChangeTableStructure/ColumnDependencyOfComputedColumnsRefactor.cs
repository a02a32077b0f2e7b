/*
 * Builds, for each computed column it is given, the list of column names its expression refers to,
 * and merges that list into a dictionary on a shared context keyed by the computed column's name.
 * Format resets a per-call list and runs the inherited expression processing, and the
 * ProcessColumn override appends each column handed to it. The result is then stored as a new
 * entry or appended to an existing one.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.LowercaseKeywords;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    /// <summary>
    /// Find column dependencies of computed columns
    /// </summary>
    internal class ColumnDependencyOfComputedColumnsRefactor : SmartRenameColumnComputedColumns
    {
        private ComputedColumnsDependenciesContext computedColumnsDependenciesContext;

        /// <summary>
        /// Names of the columns which are part of the processed computed column expression
        /// </summary>
        private List<string> dependenciesColumns = new List<string>();

        public ColumnDependencyOfComputedColumnsRefactor(FormattingLogger logger) : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            computedColumnsDependenciesContext = globalRefactorContext as ComputedColumnsDependenciesContext;
            if (computedColumnsDependenciesContext == null)
            {
                return;
            }

            // A fresh list is needed on every call because on first insert this very list object
            // becomes the dictionary value, so reusing it would alter the stored entry.
            dependenciesColumns = new List<string>();
            ProcessExpressions(token.AsNonterminal);

            ObjectName name = ObjectName.GetObjectName(token.AsNonterminal.FindTokenNonRecursive(SqlGrammar.NT.Qualified_Name));

            if (dependenciesColumns.Count > 0)
            {
                List<string> list;
                // Existing entries are extended without removing repeats; for example, Total ->
                // [Price, Qty] processed again with [Price] becomes [Price, Qty, Price]. When no
                // columns were found, nothing is stored.
                if (computedColumnsDependenciesContext.ColumnsDependencies.TryGetValue(name.Name, out list))
                {
                    list.AddRange(dependenciesColumns);
                }
                else
                {
                    computedColumnsDependenciesContext.ColumnsDependencies.Add(name.Name, dependenciesColumns);
                }
            }
        }

        internal override void ProcessColumn(Token column)
        {
            ObjectName columnName = ObjectName.GetObjectName(column);
            dependenciesColumns.Add(columnName.Name);
        }
    }
}
