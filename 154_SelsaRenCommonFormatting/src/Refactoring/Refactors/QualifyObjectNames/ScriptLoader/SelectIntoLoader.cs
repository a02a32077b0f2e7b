/*
 * Records a table created by a select-into statement. When LoadScriptMetadataHelper finds a target
 * name, a CreateObjectAction is filled with that name, the statement's end location, type Table,
 * and column data built from a clone of the statement. The action is then added to the script
 * objects handler.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames.ScriptLoader
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class SelectIntoLoader : Refactor
    {
        public SelectIntoLoader(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var objectName = LoadScriptMetadataHelper.ProcessSelectStatement(token.AsNonterminal);
            // A null result means the statement creates no table, and nothing is recorded.
            if (objectName != null)
            {
                var action = new CreateObjectAction();
                CreateTableLoader.FillObjectName(action, token, objectName);
                // The action is placed at the end of the statement rather than at its start.
                action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
                action.ObjectType = SqlTypes.Table;

                // Column data is generated from a clone, so it works on a copy rather than on the
                // live tree.
                action.SetSelectStatementData(LoadColumnsHelper.GenerateSelectStatementData(token.Clone() as NonterminalToken));

                refactorContextSettings.ScriptObjectsHandler.AddScriptAction(action);
            }
        }
    }
}
