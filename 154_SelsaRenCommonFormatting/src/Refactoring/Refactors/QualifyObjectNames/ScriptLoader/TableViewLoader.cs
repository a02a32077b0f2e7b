/*
 * Routes table and view definitions to loaders by statement symbol: create table, alter table,
 * create view (under two symbols) and drop. Each loader receives the handler's AddScriptAction as
 * the callback for the actions it produces. Statements with any other symbol are ignored.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames.ScriptLoader
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class TableViewLoader : Refactor
    {
        public TableViewLoader(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            switch (token.Symbol.Index)
            {
                case ScriptGrammar.IDX_CREATE_TABLE_STATEMENT:
                    // AddScriptAction is passed as a method-group delegate, so the loader adds its
                    // actions directly to the handler.
                    CreateTableLoader.Load(token, refactorContextSettings.ScriptObjectsHandler.AddScriptAction);
                    break;
                case ScriptGrammar.IDX_ALTER_TABLE_STATEMENT:
                    AlterTableLoader.Load(token, refactorContextSettings.ScriptObjectsHandler.AddScriptAction);
                    break;
                case ScriptGrammar.IDX_CREATE_ALTER_VIEW_STATEMENT:
                case ScriptGrammar.IDX_CREATE_VIEW_STATEMENT:
                    CreateViewLoader.Load(token, refactorContextSettings.ScriptObjectsHandler.AddScriptAction);
                    break;
                case ScriptGrammar.IDX_DROP_STATEMENT:
                    // Looks for a TABLE or VIEW keyword, passing the object-to-drop symbol as the
                    // second search argument. A drop without either keyword, such as a drop
                    // procedure statement, leads to no call.
                    var tableOrViewKeyword = token.AsNonterminal.FindToken(new int[] { ScriptGrammar.IDX_KW_TABLE, ScriptGrammar.IDX_KW_VIEW }, new int[] { ScriptGrammar.IDX_OBJECT_TO_DROP }, null);
                    if (tableOrViewKeyword != null)
                        DropLoader.Load(token, refactorContextSettings.ScriptObjectsHandler.AddScriptAction);
                    break;
            }
        }
    }
}
