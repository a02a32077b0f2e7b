using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Labels
{
    /// <summary>
    /// Checker for Transact-SQL query and provide for the GOTO statements to label
    /// </summary>
    internal class GotoChecker : Checker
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

            // Only a direct Id child is taken as the target label. A GOTO without one records
            // nothing.
            var labelToken = token.AsNonterminal.FindTokenNonRecursive(SymbolType.Id);
            // Uses are only collected here; matching them against declared labels happens
            // elsewhere in the context.
            if (labelToken != null)
                context.AddGotoLabelUses(labelToken);
        }
    }
}
