/*
 * Walks a parsed table definition and records the names of the columns it references into a shared
 * dependency context, leaving out names whose parent node is a computed-column definition. The
 * caller supplies the context on each Format call, and names gather there across calls.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Collects the columns referenced in a table's element list, except those under computed column definitions
    /// </summary>
    internal class CheckConstraintColumnDependenciesRefactor : Refactor
    {
        private DmlTriggerColumnDependenciesContext globalRefactorContex;

        public CheckConstraintColumnDependenciesRefactor(FormattingLogger logger) : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // This is a direct cast, so any other context type raises InvalidCastException here,
            // before any token is examined.
            globalRefactorContex = (DmlTriggerColumnDependenciesContext)globalRefactorContext;

            NonterminalToken tableElementList = token.AsNonterminal.FindTokenNonRecursive(SqlGrammar.NT.Create_Table_Column_Definitions__N___Table_Element_List_Opt_3) as NonterminalToken;

            if (tableElementList == null)
            {
                return;
            }

            foreach (NonterminalToken column in tableElementList.FindTokens(SqlGrammar.NT.Qualified_Name, null, SqlGrammar.NT.Qualified_Name))
            {
                // Names directly under a computed-column node are skipped. Every other qualified
                // name in the element list is added by its unqualified Name part, with no
                // duplicate check here.
                if (((Token)column.Parent).Symbol.Index != SqlGrammar.NT.ALTER_TABLE_ACTION_ADD_COMPUTED_COLUMN)
                {
                    ObjectName columnInCheckClause = ObjectName.GetObjectName(column);
                    globalRefactorContex.ColumnsDependencies.Add(columnInCheckClause.Name);
                }

            }
        }
    }
}
