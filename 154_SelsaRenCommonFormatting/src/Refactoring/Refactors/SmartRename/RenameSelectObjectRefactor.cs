/*
 * Refactors a stand-alone SELECT statement for the smart rename by parsing its columns and feeding
 * what it finds to a data-source helper. InternalFormat runs the base formatting and skips selects
 * inside wrapping statements or directly under a parameter value or expression. Outside an object
 * body it waits for earlier statements, then wires a column parser's events to the helper and to
 * the base object and column callbacks. After parsing it turns NeedChangeObjectName back on and
 * lets the helper refactor the collected data sources.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class RenameSelectObjectRefactor : SelectObjectRefactor
    {
        private const int ParameterValueSymbol = 2740;
        private const int ExpressionSymbol = 1887;

        public RenameSelectObjectRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// NeedChangeObjectName is false only while the base class checks the data sources, and it
        /// is set to true afterward whatever it held before; nothing changes when the context is
        /// not a rename context.
        /// </summary>
        protected override void CheckDataSources(DataSourceArray dataSources, Token querySpecification)
        {
            SmartRenameContext context = Context as SmartRenameContext;
            if (context != null)
                context.NeedChangeObjectName = false;
            base.CheckDataSources(dataSources, querySpecification);
            if (context != null)
                context.NeedChangeObjectName = true;
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings,
            GlobalRefactorContext globalRefactorContext)
        {
            base.InternalFormat(token, refactorContextSettings, globalRefactorContext);
            // if we are not inside CREATE OR ALTER statements(SCHEMABINDING...)
            if (ParsedTreeHelper.FindParent(token, Statements) != null)
                return;
            // don't process single selects inside function parameters
            if (((Token)token.Parent).Symbol.Index == ParameterValueSymbol
                || ((Token)token.Parent).Symbol.Index == ExpressionSymbol)
                return;
            // Inside an object body no wait happens; elsewhere the call blocks until tasks of
            // earlier statements end, and a null ThreadHelper skips the wait.
            if (!refactorContextSettings.InObjectBody)
                globalRefactorContext.ThreadHelper?.WaitEndPreviouslyTasks(refactorContextSettings.StatementNumber);
            Context = globalRefactorContext as SmartRenameContext;
            if (Context == null)
                return;
            StatementToken = token;
            // Null when the context has no processed object name, in which case the parser is
            // built without a schema.
            string schemaName = Context.ProcessedObjectName != null ? Context.ProcessedObjectName.SchemaName : null;
            SyntaxColumnParser columnParser = new SyntaxColumnParser(refactorContextSettings.MetadataHelper,
                new System.Collections.Generic.List<DataSource>(), schemaName);
            SmartRenameHelper smartRenameHelper = Helper as SmartRenameHelper;
            if (smartRenameHelper == null)
                return;
            DataSourceProcessHelper dataSourceProcessHelper = new DataSourceProcessHelper(
                refactorContextSettings.MetadataHelper, smartRenameHelper.Obj, smartRenameHelper.NewObjectName, globalRefactorContext)
            {
                ObjectProcessEvent = AddObjectFound,
                ColumnProcessEvent = AddColumnFound
            };
            // All handlers must be attached before ProcessColumns, which raises them while it
            // walks the statement.
            columnParser.SetOnAddDataSourceLevelEvent(dataSourceProcessHelper.ProcessAddDsLevel);
            columnParser.SetOnRemoveDataSourceLevelEvent(dataSourceProcessHelper.ProcessRemoveDsLevel);
            columnParser.SetOnRemoveDataSourceEvent(dataSourceProcessHelper.ProcessRemoveDs);
            columnParser.ProcessTempDs = dataSourceProcessHelper.ProcessTempDs;
            columnParser.CheckDataSourcesEvent = CheckDataSources;
            columnParser.OnObjectFoundEvent += OnObjectFound;
            columnParser.ProcessColumnEvent += dataSourceProcessHelper.ProcessColumn;
            columnParser.ProcessColumns(token.AsNonterminal);
            ((SmartRenameContext)Context).NeedChangeObjectName = true;
            // Runs after parsing, so the helper has received every data source and column the
            // parser reported.
            dataSourceProcessHelper.RefactorDataSources();
        }
    }
}
