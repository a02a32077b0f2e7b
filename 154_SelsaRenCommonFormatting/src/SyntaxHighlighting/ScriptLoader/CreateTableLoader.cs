/*
 * Turns a table definition into a CreateObjectAction and holds the name handling shared by the
 * other loaders. Check passes the highlighter's AddScriptAction as the handler to the static Load.
 * Load sets the end location, name and schema, the Table type and the parsed columns, then invokes
 * the handler. FillObjectName resolves names and schemas for all the loaders that create objects.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;


namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
    class CreateTableLoader : Checker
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
        /// Token overload: a null name token leaves the action untouched.
        /// </summary>
        internal static void FillObjectName(ScriptAction action, Token token, Token nameToken)
        {
            if (nameToken != null)
            {
                ObjectName objectName = ObjectName.GetObjectName(nameToken);
                FillObjectName(action, token, objectName);
            }
        }

        /// <summary>
        /// Schema is resolved in order: the explicit schema, then the default schema found from the
        /// token, then "dbo". A database part, when present, then overwrites Schema. For "Orders"
        /// with no default schema found, Name is Orders and Schema is dbo; for "sales.Orders",
        /// Schema is sales.
        /// </summary>
        internal static void FillObjectName(ScriptAction action, Token token, ObjectName objectName)
        {
            if (objectName != null)
            {
                action.Name = objectName.Name;
                // if schema name is missing, put default schema name ("dbo" for instance)
                action.Schema = !string.IsNullOrEmpty(objectName.SchemaName) ? objectName.SchemaName : SelectColumnChecker.FindDefaultSchema(token);
                if (string.IsNullOrEmpty(action.Schema))
                {
                    action.Schema = "dbo";
                }
                if (!string.IsNullOrEmpty(objectName.DatabaseName))
                {
                    action.Schema = objectName.DatabaseName;
                }
            }
        }




        /// <summary>
        /// The handler is a parameter, so the action goes wherever the caller directs. It is passed
        /// on only after being fully filled.
        /// </summary>
        internal static void Load(Token token, SyntaxHighlighter.AddScriptActionHandler addScriptActionHandler)
        {
            CreateObjectAction action = new CreateObjectAction();
            action.Location = new Location(ParsedTreeHelper.GetEndLocation(token, false));
            NonterminalToken nameToken = token.AsNonterminal.FindToken(2398/*<table_or_procedure_or_view_or_function_name>*/) as NonterminalToken;
            FillObjectName(action, token, nameToken);
            action.ObjectType = SqlTypes.Table;
            LoadScriptMetadataHelper.ParseTableColumns(token.AsNonterminal, action);
            addScriptActionHandler(action);
        }

    }

}
