/*
 * Compares the explicit column list of an INSERT with the number of values supplied, and skips
 * statements without a column list. Values from a VALUES clause are counted directly, and a
 * mismatch is reported at once. A SELECT source is unwrapped and handed to
 * ValuesColumnSelectCheck, whose column count is worked out against metadata, for example when it
 * uses *.
 */
using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.InsertStatement
{
    /// <summary>
    ///     Checker for Transact-SQL query and provide for the VALUES clause in the INSERT statement
    /// </summary>
    internal class ValuesColumnChecker : Checker
    {
        /// <summary>
        ///     Runs the check
        /// </summary>
        /// <param name="token">The token for check</param>
        /// <param name="context">The check context</param>
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            var insertComponents = token.AsNonterminal.FindTokenNonRecursive(SymbolType.InsertComponents);
            var valuesColumns = insertComponents.AsNonterminal.FindToken((int)SymbolType.ExplicitValueClause);
            if (valuesColumns == null) return;
            // Counts the direct ObjectName children of the column list, so (a, b, c) gives 3.
            var columnsCount = valuesColumns.AsNonterminal.FindTokensNonRecursive(SymbolType.ObjectName).Count;
            var valueComponents = insertComponents.AsNonterminal.FindToken((int)SymbolType.InsertClause);
            var selectStatements =
                valueComponents.AsNonterminal.FindTokenNonRecursive(SymbolType.SelectStatement) as NonterminalToken;

            if (selectStatements != null)
            {
                selectStatements = GetSelectStatementForAnalyze(selectStatements);
                context.Highlighter.AddMetadataCheck(new ValuesColumnSelectCheck(token,
                    context.Highlighter.ChangesTracker.BaseLocation, selectStatements, columnsCount));
            }
            else
            {
                var valuesClauseToken = valueComponents.AsNonterminal.FindToken((int)SymbolType.ValuesClause);
                // Both Expression and DEFAULT entries count as values. If no ValuesClause is
                // found, valueCount is null, both comparisons below are false, and no error is
                // added.
                var valueCount =
                    valuesClauseToken?.AsNonterminal.FindTokensNonRecursive((int)SymbolType.Expression,
                        (int)SymbolType.DefaultValue).Count;
                // For example, (a, b) VALUES (1, 2, 3) gives 2 < 3 and
                // ERRORINSERTCOLUMNSCOUNTFEWER, while (a, b, c) VALUES (1, 2) gives 3 > 2 and
                // ERRORINSERTCOLUMNSCOUNTMORE.
                if (columnsCount < valueCount)
                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORINSERTCOLUMNSCOUNTFEWER,
                        token.AsNonterminal.LeftmostTerminalNonComment));
                if (columnsCount > valueCount)
                    context.Highlighter.AddError(new SyntaxError(Resource.ERRORINSERTCOLUMNSCOUNTMORE,
                        token.AsNonterminal.LeftmostTerminalNonComment));
            }
        }

        /// <summary>
        /// Descends while the current statement has a SelectStatementStandalone child, each time
        /// taking the SelectStatement inside it, and returns the innermost one reached. A statement
        /// without that child is returned unchanged.
        /// </summary>
        private static NonterminalToken GetSelectStatementForAnalyze(NonterminalToken selectStatement)
        {
            NonterminalToken returned = selectStatement;
            bool foundToken;
            do
            {
                foundToken = false;
                var returnedToken = returned.FindTokenNonRecursive((int)SymbolType.SelectStatementStandalone)
                    as NonterminalToken;
                if (returnedToken != null)
                {
                    returned = returnedToken.FindTokenNonRecursive((int)SymbolType.SelectStatement) as NonterminalToken;
                    foundToken = true;
                }
            } while (foundToken);
            return returned;
        }
    }
}
