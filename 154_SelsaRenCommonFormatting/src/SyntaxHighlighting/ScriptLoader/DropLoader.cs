/*
 * Records drop statements as DropObjectAction entries for the highlighter. Load finds the drop
 * node under the statement and derives the object type with
 * DropObjectExistenceChecker.GetSqlTypes. It then creates one action per object name found, so a
 * name list yields several actions. Statements without that node, with type 0, or matching the
 * fulltext-index test produce nothing.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.DropStatements;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
    class DropLoader : Checker
    {
        private const int FULLTEXT_INDEX = 2; 

        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            Load(token, context.Highlighter.AddScriptAction);
        }

        internal static void Load(Token token, SyntaxHighlighter.AddScriptActionHandler addScriptActionHandler)
        {
            /*
             * <drop_generic> ::= 
               | <drop_object_types> 
                   { [ <if_exists_clause> ] <plural_object_name_list> [ drop terminal: <drop_backward_options> ] }
                   
            <if_exists_clause> ::= 
               [ drop terminal: if ] drop terminal: exists
             */
            Token dropGenericToken = token.AsNonterminal.FindTokenNonRecursive(2147/*<drop_generic>*/, 2148/*<full_text>*/);

            /*
             <drop_object_types> ::= 
                | drop terminal: database 
                | <function_keyword> 
                | drop terminal: procedure 
                | drop terminal: proc 
                | drop terminal: schema 
                | drop terminal: synonym 
                | drop terminal: table 
                | <trigger_keyword> 
                | drop terminal: view 
             */
            if (dropGenericToken == null)
                return;
            // The same object type is applied to every action created below.
            SqlTypes sqlTypes = DropObjectExistenceChecker.GetSqlTypes(dropGenericToken);

            // Drop fulltext index --> exit
            if (sqlTypes == 0)
                return;

            // Collects the name nodes of the statement; each one that ObjectName parses becomes
            // its own action.
            IList<Token> nameTokenLists = token.AsNonterminal.FindTokens(new[] { 2398/*<table_or_procedure_or_view_or_function_name>*/ }, new[] { 2402/*<object_name_dot_entry>*/ }, null);
            foreach (Token nameToken in nameTokenLists)
            {
                Refactoring.Types.ObjectName name = Refactoring.Types.ObjectName.GetObjectName(nameToken);
                if (name != null)
                {
                    // some sort of drop fulltext index; generate so that this drop does not appear
                    Token checkDropFullTextIndex = token.AsNonterminal.FindToken(2147/*<drop_generic>*/);
                    // The test searches the whole drop node, so it gives the same answer for every
                    // name; when it finds exactly two matching tokens, all names are skipped.
                    if (checkDropFullTextIndex.AsNonterminal.FindTokens(781/*fulltext*/, 850/*index*/).Count == 2)
                    {
                        continue;
                    }

                    DropObjectAction action = new DropObjectAction();
                    // Each action takes the end location of the whole statement, so all actions
                    // from one statement share it.
                    action.Location = new Location(SelsaRen.Common.Formatting.Helpers.ParsedTreeHelper.GetEndLocation(token, false));
                    action.ObjectType = sqlTypes;
                    action.Name = name.Name;
                    action.Schema = name.SchemaName;
                    // No default-schema lookup is made here: a name without a schema gets dbo
                    // directly, and the database part goes to Database rather than Schema.
                    if (string.IsNullOrEmpty(action.Schema))
                    {
                        action.Schema = "dbo";
                    }
                    action.Database = name.DatabaseName;
                    addScriptActionHandler(action);
                }
            }

        }

    }

}
