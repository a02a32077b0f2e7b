/*
 * Records a CreateObjectAction of type Table when LoadScriptMetadataHelper finds a target object
 * name in the statement. The action is named and schema-resolved by FillObjectName, located at the
 * statement's end, and carries column data generated from the statement. With no target name,
 * nothing is recorded.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
    class SelectIntoLoader : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            ObjectName objectName = LoadScriptMetadataHelper.ProcessSelectStatement(token.AsNonterminal);

            if (objectName != null)
            {
                CreateObjectAction action = new CreateObjectAction();
                CreateTableLoader.FillObjectName(action, token, objectName);
                action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
                action.ObjectType = SqlTypes.Table;
                // Columns are generated from the statement by LoadColumnsHelper, not parsed from a
                // column definition list as in CreateTableLoader.
                action.SetSelectStatementData(LoadColumnsHelper.GenerateSelectStatementData(token.AsNonterminal));
                context.Highlighter.AddScriptAction(action);
            }
        }

    }
}
