/*
 * Extends select-object refactoring for table-structure changes. After the base formatting runs,
 * InternalFormat stops for tokens that have an ancestor among Statements, or whose parent is a
 * select or insert statement. It also stops when the global context is not a
 * ChangeTableStructureContext. Otherwise it connects a SyntaxColumnParser to a
 * DataSourceProcessHelper, seeded with the storage's tables, walks the token's columns, and then
 * has the helper refactor the collected data sources.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class SurrogateKeySelectObjectRefactor : SelectObjectRefactor
    {
        public SurrogateKeySelectObjectRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings,
            GlobalRefactorContext globalRefactorContext)
        {
            base.InternalFormat(token, refactorContextSettings, globalRefactorContext);

            if (ParsedTreeHelper.FindParent(token, Statements) != null)
            {
                return;
            }

            if (token.Parent.Symbol.Index == (int)GrammarParser.Enums.Symbols.selectStatement
                || token.Parent.Symbol.Index == (int)GrammarParser.Enums.Symbols.insertStatement)
            {
                return;
            }

            // Only top-level statements outside an object body wait, and only when a thread helper
            // exists, so tasks for earlier statement numbers finish before this one continues.
            if (!refactorContextSettings.InObjectBody && globalRefactorContext.ThreadHelper != null)
            {
                globalRefactorContext.ThreadHelper.WaitEndPreviouslyTasks(refactorContextSettings.StatementNumber);
            }

            // The as cast yields null for other context types. Context is still overwritten with
            // that null before the early return, and StatementToken is left unchanged.
            ChangeTableStructureContext refactorContext = globalRefactorContext as ChangeTableStructureContext;
            Context = refactorContext;

            if (Context == null)
            {
                return;
            }

            StatementToken = token;

            string defaultSchemaName = Context.ProcessedObjectName?.SchemaName;

            // The parser starts with no data sources. Its default schema is the processed object's
            // schema, or null when there is no processed object name.
            var parser = new SyntaxColumnParser(refactorContextSettings.MetadataHelper, new System.Collections.Generic.List<DataSource>(), defaultSchemaName);
            var dataSourceProcessHelper =
                new DataSourceProcessHelper(refactorContextSettings.MetadataHelper, refactorContext.GetTablesObjects(), null, globalRefactorContext);
            // Objects and columns found through the helper are reported back to this refactor's
            // own handlers.
            dataSourceProcessHelper.ObjectProcessEvent = AddObjectFound;
            dataSourceProcessHelper.ColumnProcessEvent = AddColumnFound;

            // The helper is told whenever the parser adds or removes a data source level or
            // removes a data source.
            parser.SetOnAddDataSourceLevelEvent(dataSourceProcessHelper.ProcessAddDsLevel);
            parser.SetOnRemoveDataSourceLevelEvent(dataSourceProcessHelper.ProcessRemoveDsLevel);
            parser.SetOnRemoveDataSourceEvent(dataSourceProcessHelper.ProcessRemoveDs);
            parser.CheckDataSourcesEvent = CheckDataSources;
            parser.OnObjectFoundEvent += OnObjectFound;
            parser.ProcessColumnEvent += dataSourceProcessHelper.ProcessColumn;
            // Every handler is attached before this call, so whatever the parser raises while
            // walking the token reaches them.
            parser.ProcessColumns(token.AsNonterminal);

            // Runs only after parsing, once the helper has received everything the parser
            // reported.
            dataSourceProcessHelper.RefactorDataSources();
        }
    }
}
