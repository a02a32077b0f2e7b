/*
 * Runs the smart-rename pass over a top-level select statement. After the base class has handled
 * the statement, it parses the statement's columns with a SyntaxColumnParser whose data-source and
 * column events feed a DataSourceProcessHelper. That helper then reports renamed object and column
 * references through AddObjectFound and AddColumnFound. CheckDataSources turns the context's
 * NeedChangeObjectName off while the base check runs and back on afterwards.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    /// <summary>
    /// Class that implement refactor for the Select object reference
    /// </summary>
    internal class RenameSelectObjectRefactor : SelectObjectRefactor
    {
        public RenameSelectObjectRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // process subquery
            base.InternalFormat(token, refactorContextSettings, globalRefactorContext);

            // A statement nested inside another statement is skipped here and is left to the
            // enclosing statement.
            if (ParsedTreeHelper.FindParent(token, Statements) != null)
            {
                // subquery is already processed, return
                return;
            }

            if (token.Parent.Symbol.Index == 2740 || token.Parent.Symbol.Index == 1887)
                return;

            // Waits only outside an object body, and only when a thread helper exists.
            if (!refactorContextSettings.InObjectBody && globalRefactorContext.ThreadHelper != null)
                globalRefactorContext.ThreadHelper.WaitEndPreviouslyTasks(refactorContextSettings.StatementNumber);

            Context = globalRefactorContext as SmartRenameContext;

            if (Context == null)
                return;

            StatementToken = token;

            // The default schema for unqualified names comes from the processed object's name, or
            // is null when there is no processed object name.
            string defaultSchame = 
                    Context.ProcessedObjectName == null
                        ? null
                            : Context.ProcessedObjectName.SchemaName;

            // The parser starts with an empty data-source list.
            SyntaxColumnParser parser = new SyntaxColumnParser(refactorContextSettings.MetadataHelper, new List<DataSource>(), defaultSchame);

            SmartRenameHelper renameHelper = Helper as SmartRenameHelper;

            if (renameHelper == null)
                return;

            DataSourceProcessHelper dsProcess =
                    new DataSourceProcessHelper(refactorContextSettings.MetadataHelper,
                                                renameHelper.Obj, renameHelper.NewObjectName, globalRefactorContext);

            // Callbacks and parser events must be wired before ProcessColumns, which fires them
            // during the parse.
            dsProcess.ObjectProcessEvent = AddObjectFound;
            dsProcess.ColumnProcessEvent = AddColumnFound;

            parser.SetOnAddDataSourceLevelEvent(dsProcess.ProcessAddDsLevel);
            parser.SetOnRemoveDataSourceLevelEvent(dsProcess.ProcessRemoveDsLevel);
            parser.SetOnRemoveDataSourceEvent(dsProcess.ProcessRemoveDs);
            parser.ProcessTempDs = dsProcess.ProcessTempDs;
            parser.CheckDataSourcesEvent = CheckDataSources;
            parser.OnObjectFoundEvent += OnObjectFound;
            parser.ProcessColumnEvent += dsProcess.ProcessColumn;

            parser.ProcessColumns(token.AsNonterminal);

            ((SmartRenameContext) Context).NeedChangeObjectName = true;

            // Runs after parsing, so the level tree and the collected columns are complete, and
            // after NeedChangeObjectName has been set back to true.
            dsProcess.RefactorDataSources();
        }

        protected override void CheckDataSources(DataSourceArray dataSources, Token querySpecification)
        {
            SmartRenameContext context = Context as SmartRenameContext;

            if(context != null)
                context.NeedChangeObjectName = false;

            base.CheckDataSources(dataSources, querySpecification);

            // Always sets true afterwards, whatever the value was before the call.
            if (context != null)
                context.NeedChangeObjectName = true;
        }
    }
}
