/*
 * Checks each variable token against the variables recorded in the shared CheckerContext. A token
 * under a DECLARE, a procedure or function parameter, or a function return table definition is
 * registered through AddVariable, with identity details for DECLARE; a failed registration is
 * reported as a duplicate. Any other occurrence must resolve through GetVariable unless it is a
 * system variable; an unknown name gets a table or scalar must-declare error, depending on its
 * position. Tokens under a constraint identifier or fulltext catalog name are skipped entirely.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Variables
{
    class DeclareVariableChecker : Checker
    {
        /// <summary>
        /// Ancestor symbols passed to ParsedTreeHelper.CheckParent. A variable matched against them
        /// is treated as standing where a table is expected, which selects the table form of the
        /// must-declare error and enables the later table-type check.
        /// </summary>
        private static readonly int[] s_validTokenSymbol = new[]
                       {
                           2207/*<column_default_variable>*/, 
                           2382/*<object_name>*/, 
                           1636/*'(': '('*/, 
                           1650/*')': ')'*/,
                           2674/*<table_value_constructor>*/
                       };

        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            /*
            <alter_table_constraint_identifier> ::= <object_name>
             */
            if (((Token)token.Parent).Symbol.Index == 2201/*<alter_table_constraint_identifier>*/)
            {
                return; 
            }
            /*
             * <fulltext_catalog_name> ::= <object_name>
             */
            if (token.FindParent(1982/*<fulltext_catalog_name>*/) != null)
            {
                return;
            }
            // The identity details stay false and null unless a DECLARE's sibling nodes include an
            // identity declaration. They are passed to AddVariable for every declaration.
            bool isVariableDeclaration;
            bool isIdentity = false;
            string identityColumnName = null;
            if (((Token)token.Parent).Symbol.Index == 2125/*<declare_variable>*/
                || ((Token)token.Parent).Symbol.Index == 2462/*<procedure_param>*/
                || ((Token)token.Parent).Symbol.Index == 2268/*<function_param>*/
                || IsFunctionReturnDefinitionVariable(token))
            {
                isVariableDeclaration = true;

                // Only DECLARE is inspected for identity; parameters and function return tables
                // register without it.
                if (((Token)token.Parent).Symbol.Index == 2125)
                {
                    Token identity;
                    // The search covers only the parent's direct children, so the identity
                    // declaration must sit at the same level as the variable name.
                    if ((identity = token.Parent.FindTokenNonRecursive(2685/*identity_declaration*/)) != null)
                    {
                        isIdentity = true;
                        identityColumnName = FindIdentityColumn(identity);
                    }
                }
            }
            else
            {
                isVariableDeclaration = false;
            }

            if (isVariableDeclaration)
            {
                // AddVariable returning false means the name is already known to the context. This
                // is reported on this token as an already-declared error.
                if (!context.AddVariable(token.Text, isIdentity, identityColumnName))
                {
                    context.Highlighter.AddError(new SyntaxError(SelsaRen.Common.Formatting.Properties.Resource.ERRORVARIABLEALREADYDECLARED, token.Text, token));
                }
            }
            else
            {
                if (IsSystemVariable(token))
                {
                    return;
                }

                string errorTemplate = null;
                // A use counts as table-expecting when CheckParent matches or when its grandparent
                // is an OUTPUT clause. This only chooses the error text and whether the type check
                // below applies.
                bool tableVariableSearch =  ParsedTreeHelper.CheckParent(token, s_validTokenSymbol) || IsVariableInOutput(token);

                CheckerContext.Variable var = context.GetVariable(token.Text);

                if (var == null)
                {
                    errorTemplate = tableVariableSearch ? SelsaRen.Common.Formatting.Properties.Resource.ERRORMUSTDECLARETABLEVARIABLE : SelsaRen.Common.Formatting.Properties.Resource.ERRORMUSTDECLARESCALARVARIABLE;
                    context.Highlighter.AddError(new SyntaxError(errorTemplate, token.Text, token));
                    return;
                }

                // A declared non-table variable in a table position is not reported here. The
                // error is wrapped with the variable and the tracker's base location in a
                // VariableCheck and queued through AddMetadataCheck.
                if (tableVariableSearch && !var.IsTableVariable)
                {
                    VariableCheck check = new VariableCheck(var,
                        new SyntaxError(SelsaRen.Common.Formatting.Properties.Resource.ERRORMUSTDECLARETABLEVARIABLE, token.Text, token),
                        context.Highlighter.ChangesTracker.BaseLocation);

                    context.Highlighter.AddMetadataCheck(check);
                }
            }
        }

        /// <summary>
        /// Returns the name of the first column definition that contains the identity marker, or
        /// null when no column in the declaration has one.
        /// </summary>
        private static string FindIdentityColumn(Token tableDefinitions)
        {
            IList<int> firstLevel = new List<int> { 2684/* <table_type_column_definition_entry>*/  };
            foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(tableDefinitions.AsNonterminal, firstLevel, null, firstLevel))
            {
                Token columnDefinitionToken = token.FindTokenNonRecursive(2644/*<column_definition>*/);
                if (columnDefinitionToken != null)
                {
                    IList<int> excluded = new List<int> { 1857/*<system_data_types>*/, 1856/*<system_data_type>*/ };
                    // Data type subtrees are excluded from the search, so only a marker elsewhere
                    // in the column definition counts.
                    if (ParsedTreeHelper.FindTokens(columnDefinitionToken.AsNonterminal, 830/*:type_column_identity*/, excluded, null).Count > 0)
                    {
                        Token column = columnDefinitionToken.AsNonterminal.FindTokenNonRecursive(2398/*<table_or_procedure_or_view_or_function_name>*/);
                        if (column != null)
                            return ObjectName.GetObjectName(column).Name;
                    }
                }
            }
            return null;
        }

        private static bool IsFunctionReturnDefinitionVariable(Token variable)
        {
            // Counts only when AS or TABLE directly follows, which separates RETURNS @t [AS] TABLE
            // from other variables in the return type.
            if (variable.FindParent(2270/*<function_return_type>*/) != null &&
                       (variable.NextNonComment().Symbol.Index == 1470/*as: 'AS'*/ ||
                        string.Equals(variable.NextNonComment().Text, "TABLE", StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the last part of the name is tested.
        /// </summary>
        private static bool IsSystemVariable(Token token)
        {
            return StringHelper.IsSystemVariable(ObjectName.GetObjectName(token).Name);
        }

        /// <summary>
        /// Only the grandparent is checked. The null checks make tokens near the tree root return
        /// false.
        /// </summary>
        private static bool IsVariableInOutput(Token token)
        {
            if (token.Parent != null && ((Token)token.Parent).Parent != null)
            {
                if (((Token)((Token)token.Parent).Parent).Symbol.Index == 2435 /*<output_clause>*/)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
