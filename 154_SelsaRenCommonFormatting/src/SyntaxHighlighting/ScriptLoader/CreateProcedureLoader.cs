/*
 * Records a procedure definition as a script action for the highlighter. An ALTER symbol yields an
 * AlterObjectAction and a CREATE symbol a CreateObjectAction. The action is named through
 * CreateTableLoader.FillObjectName, typed as Procedure, given declaration metadata by
 * LoadScriptMetadataHelper, and then handed to AddScriptAction.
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
    class CreateProcedureLoader : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            ScriptAction action = null;

            switch (token.Symbol.Index)
            {
                case 1704: //<alter_procedure>
                    action = new AlterObjectAction();
                    break;

                case 1974: //<create_procedure>
                    action = new CreateObjectAction();
                    break;
            }

            IScriptObject metadataAction = action as IScriptObject;

            // The location starts at the statement's end and is then moved one position and one
            // column further. The table, type and view loaders keep the plain end location.
            action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
            action.Location.NextPosition();
            action.Location.NextColumn();
            // The search is recursive; when no name node is found, FillObjectName leaves Name and
            // Schema unset.
            NonterminalToken nameToken = token.AsNonterminal.FindToken(2398/*<table_or_procedure_or_view_or_function_name>*/) as NonterminalToken;
            CreateTableLoader.FillObjectName(action, token, nameToken);
            action.ObjectType = SqlTypes.Procedure;

            LoadScriptMetadataHelper.ParseProcedureDeclaration(token.AsNonterminal, metadataAction);

            context.Highlighter.AddScriptAction(action);
        }
    }
}
