/*
 * Queues a metadata check for an INSERT whose OUTPUT INTO clause targets a named table. The OUTPUT
 * INTO target and the table being inserted into are resolved here. They are handed to OutputCheck
 * with the target token and the tracker's base location, and the comparison itself happens when
 * that metadata check runs. A variable target, or no OUTPUT INTO at all, returns without queuing
 * anything.
 */
using System;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.InsertStatement
{
    /// <summary>
    /// Checker for Transact-SQL query and provide to the OUTPUT clause for the INSERT statement
    /// </summary>
    internal class OutputChecker : Checker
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

            var objectNameToken = token.AsNonterminal.FindTokenNonRecursive(SymbolType.InsertIntoOutput)?
                .AsNonterminal.FindTokenNonRecursive((int) SymbolType.ObjectName, (int) SymbolType.Variable);
            // The null-conditional chain makes a missing OUTPUT INTO clause or a missing name
            // compare as null against ObjectName, so both cases return here.
            if (objectNameToken?.Symbol.Index != (int) SymbolType.ObjectName)  return;

            var resultToken = ObjectName.GetObjectName(objectNameToken);
            var getInto = token.FindParent((int) SymbolType.InsertStatement);

            Token intoClauseObjectToken = null;
            if (getInto != null)
            {
                intoClauseObjectToken =
                    getInto.AsNonterminal.FindToken(new[] {(int) SymbolType.Id},
                        new[] {(int) SymbolType.WithClause, (int) SymbolType.CommonTableExpression}, new int[0]);
            }

            // intoTable stays null when no enclosing InsertStatement or Id token is found, and
            // OutputCheck is still queued with it.
            var intoTable = intoClauseObjectToken != null
                ? ObjectName.GetObjectName(intoClauseObjectToken)
                : null;

            context.Highlighter.AddMetadataCheck(new OutputCheck(objectNameToken,
                context.Highlighter.ChangesTracker.BaseLocation, intoTable, resultToken));
        }
    }
}
