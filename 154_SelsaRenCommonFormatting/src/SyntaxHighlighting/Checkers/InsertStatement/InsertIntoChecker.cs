/*
 * Inspects INSERT statements against the target's explicit column list. The target is found as an
 * ObjectName or Variable token, and GetInsertingColumns collects the listed column names. For a
 * variable target, CheckForVariable compares those names with the column name the context reports
 * for that variable and adds any error at once. For a named object with no column list, the error
 * is wrapped in an InsertIntoCheck and queued as a metadata check, so it is reported or dropped
 * later when metadata is consulted rather than here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.InsertStatement
{
    /// <summary>
    /// Checker for Transact-SQL query and provide to the INSERT INTO statement
    /// </summary>
    internal class InsertIntoChecker : Checker
    {
        /// <summary>
        /// Runs the check
        /// </summary>
        /// <param name="token">The token for check</param>
        /// <param name="context">The check context</param>
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            if (token.AsNonterminal.FindToken(SymbolType.Insert) == null)
                return;
            var name = token.AsNonterminal.FindToken(new[] {(int)SymbolType.ObjectName, (int)SymbolType.Variable},
                new[] {(int)SymbolType.ExecuteStatementSelect, (int)SymbolType.InsertIntoOutput}, new int[0]);
            if (name == null)
                return;
            var insertComponentsToken = token.AsNonterminal.FindTokenNonRecursive(SymbolType.InsertComponents);
            // An empty list means the statement has no explicit column list, and both branches
            // below raise the all-columns message for that case.
            var columns = GetInsertingColumns(insertComponentsToken.AsNonterminal);
            string errorMessage = null;

            switch (name.Symbol.Index)
            {
                case (int)SymbolType.Variable:
                    // errorMessage is still null here, and CheckForVariable assigns only its own
                    // parameter copy, so nothing set inside it is seen after the call.
                    CheckForVariable(token, name, context, columns, errorMessage);
                    break;
                default:
                    // Only the missing-column-list case is queued, so a named object with explicit
                    // columns adds nothing here.
                    if (columns.Count == 0)
                    {
                        var objectName = ObjectName.GetObjectName(name);
                        errorMessage = string.Format(CultureInfo.InvariantCulture, Resource.ERRORINSERTIDENTITYALLCOLUMNS, objectName.Name);
                        context.Highlighter.AddMetadataCheck(new InsertIntoCheck(
                            new SyntaxError(errorMessage, token.AsNonterminal.LeftmostTerminalNonComment),
                            context.Highlighter.ChangesTracker.BaseLocation, objectName));
                    }
                    break;
            }
        }

        /// <summary>
        /// ExistsVariable reports whether the variable is known and a column name for it, and the
        /// check runs only when both are set. With no column list the all-columns message is used.
        /// Otherwise an ordinal case-insensitive match, such as a listed "ID" against a reported
        /// "id", gives ERRORINSERTIDENTITY. At most one error is added per statement.
        /// </summary>
        private static void CheckForVariable(Token token, Token nameToken, CheckerContext context, ICollection<string> columns, string errorMessage)
        {
            string columnName;
            bool foundVariable;
            context.ExistsVariable(nameToken.Text, out foundVariable, out columnName);
            var tableVariableName = nameToken.Text;
            if (columnName != null && foundVariable)
            {
                if (columns.Count == 0)
                {
                    errorMessage = string.Format(CultureInfo.InvariantCulture, Resource.ERRORINSERTIDENTITYALLCOLUMNS, tableVariableName);
                }
                else
                {
                    foreach (var column in columns)
                    {
                        if (string.Equals(column, columnName, StringComparison.OrdinalIgnoreCase))
                        {
                            errorMessage = Resource.ERRORINSERTIDENTITY;
                            break;
                        }
                    }
                }
                if (errorMessage != null)
                {
                    context.Highlighter.AddError(new SyntaxError(errorMessage, token.AsNonterminal.LeftmostTerminalNonComment));
                }
            }
        }

        /// <summary>
        /// Returns the Name part of each ObjectName token under the ExplicitValueClause, so INSERT
        /// INTO t (a, b) gives a and b. When the statement has no such clause, the list is empty.
        /// </summary>
        private static List<string> GetInsertingColumns(Token valuesClause)
        {
            var columns = new List<string>();
            var insertComponentsToken = valuesClause.AsNonterminal.FindToken((int)SymbolType.ExplicitValueClause);

            if (insertComponentsToken != null)
            {
                List<int> searchingTokens = new List<int>();
                searchingTokens.Add((int)SymbolType.ObjectName);
                foreach (var nameToken in ParsedTreeHelper.FindTokens(insertComponentsToken.AsNonterminal, searchingTokens, null, searchingTokens))
                {
                    columns.Add(ObjectName.GetObjectName(nameToken).Name);
                }
            }
            return columns;
        }
    }
}
