/*
 * Records a type definition as a CreateObjectAction of type DataType; any token other than the
 * create-type symbol returns without an action. The action gets the statement's end location, a
 * name and schema from FillObjectName, and declaration metadata parsed by
 * LoadScriptMetadataHelper, then goes to AddScriptAction.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
    class CreateTypeLoader : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            ScriptAction action;

            if (token.Symbol.Index == 2003/*<create_type>*/)
            {
                action = new CreateObjectAction();
            }
            else
            {
                return;
            }
            // The helper receives the same action through its IScriptObject interface, so the
            // parsed declaration ends up on the action that is reported.
            IScriptObject metadataAction = action as IScriptObject;

            action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
            NonterminalToken nameToken = token.AsNonterminal.FindToken(2398/*<table_or_procedure_or_view_or_function_name>*/) as NonterminalToken;
            CreateTableLoader.FillObjectName(action, token, nameToken);
            action.ObjectType = SqlTypes.DataType;

            LoadScriptMetadataHelper.ParseTypeDeclaration(token.AsNonterminal, metadataAction);

            context.Highlighter.AddScriptAction(action);
        }

    }

}
