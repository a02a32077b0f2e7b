/*
 * Records a view definition as a script action. The alter-view symbol gives an AlterObjectAction
 * and the create-view symbol a CreateObjectAction. Check hands the highlighter's AddScriptAction
 * to the static Load, which sets the end location, the name and schema via FillObjectName, the
 * View type and the parsed view metadata, then calls the handler.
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
    class CreateViewLoader : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            Load(token, context.Highlighter.AddScriptAction);
        }

        /// <summary>
        /// The handler is a parameter, so the filled action goes wherever the caller directs.
        /// </summary>
        internal static void Load(Token token, SyntaxHighlighter.AddScriptActionHandler addScriptActionHandler)
        {
            ScriptAction action = null;

            switch (token.Symbol.Index)
            {
                case 1743: //<alter_view>
                    action = new AlterObjectAction();
                    break;

                case 2005: //<create_view>
                    action = new CreateObjectAction();
                    break;
            }
            IScriptObject metadataAction = action as IScriptObject;

            action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
            // A missing name node leaves Name and Schema unset, but the action is still reported.
            NonterminalToken nameToken = token.AsNonterminal.FindToken(2398/*<table_or_procedure_or_view_or_function_name>*/) as NonterminalToken;
            CreateTableLoader.FillObjectName(action, token, nameToken);
            action.ObjectType = SqlTypes.View;

            LoadScriptMetadataHelper.ParseViewDeclaration(token.AsNonterminal, metadataAction);
            addScriptActionHandler(action);
        }

    }

}
