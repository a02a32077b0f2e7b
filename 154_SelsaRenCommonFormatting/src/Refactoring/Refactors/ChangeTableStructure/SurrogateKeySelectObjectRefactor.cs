/*
 * Runs the base select refactor on a token, then handles only selects that have no ancestor
 * matching Statements, whose parent is neither CREATE_VIEW nor EXPRIN_SUBQUERY, and that run under
 * a ChangeTableStructureContext. For those, a SyntaxColumnParser walks the statement's columns and
 * raises events. The events go to a DataSourceProcessHelper that is built over the context's
 * tables objects and reports objects and columns back through AddObjectFound and AddColumnFound.
 * Context and StatementToken are set on this instance before parsing starts, and
 * RefactorDataSources runs only after ProcessColumns has finished.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class SurrogateKeySelectObjectRefactor : SelectObjectRefactor
    {
        public SurrogateKeySelectObjectRefactor(FormattingLogger logger) : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            base.InternalFormat(token, refactorContextSettings, globalRefactorContext);

            if (ParsedTreeHelper.FindParent(token, Statements) != null)
            {
                return;
            }

            if (((Token)token.Parent).Symbol.Index == (int)SqlTokens.CREATE_VIEW || ((Token)token.Parent).Symbol.Index == (int)SqlTokens.EXPRIN_SUBQUERY)
            {
                return;
            }

            // The wait is keyed by this statement's number and is skipped inside an object body;
            // the null-conditional also skips it when the context has no thread helper.
            if (!refactorContextSettings.InObjectBody)
            {
                globalRefactorContext.ThreadHelper?.WaitEndPreviouslyTasks(refactorContextSettings.StatementNumber);
            }

            var changeTableStructureContext = globalRefactorContext as ChangeTableStructureContext;
            // Context is assigned even when the cast yields null, so a non-matching context clears
            // any earlier one before the early return.
            Context = changeTableStructureContext;

            if (Context == null)
            {
                return;
            }

            StatementToken = token;

            // Stays null when no processed object name is set, and the parser then gets no default
            // schema.
            string defaultSchemaName = Context.ProcessedObjectName?.SchemaName;

            // The parser starts with an empty data source list and collects sources while it walks
            // the tree.
            var syntaxColumnParser = new SyntaxColumnParser(refactorContextSettings.MetadataHelper, new List<DataSource>(), defaultSchemaName);

            var tablesObjects = changeTableStructureContext.GetTablesObjects();

            var dataSourceProcessHelper = new DataSourceProcessHelper(refactorContextSettings.MetadataHelper, tablesObjects, null, globalRefactorContext)
            {
                ObjectProcessEvent = AddObjectFound, 
                ColumnProcessEvent = AddColumnFound
            };

            // Every handler must be wired before ProcessColumns, because events raised during the
            // walk are not replayed.
            syntaxColumnParser.SetOnAddDataSourceLevelEvent(dataSourceProcessHelper.ProcessAddDsLevel);
            syntaxColumnParser.SetOnRemoveDataSourceLevelEvent(dataSourceProcessHelper.ProcessRemoveDsLevel);
            syntaxColumnParser.SetOnRemoveDataSourceEvent(dataSourceProcessHelper.ProcessRemoveDs);

            syntaxColumnParser.CheckDataSourcesEvent = CheckDataSources;

            syntaxColumnParser.OnObjectFoundEvent += OnObjectFound;

            syntaxColumnParser.ProcessColumnEvent += dataSourceProcessHelper.ProcessColumn;
            syntaxColumnParser.ProcessColumns(token.AsNonterminal);

            // Runs after the whole walk, so the helper sees every data source and column the
            // parser reported.
            dataSourceProcessHelper.RefactorDataSources();
        }
    }
}
