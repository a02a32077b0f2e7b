/*
 * Aligns a fixed group of tokens, such as the comma-led select items in the example, by queuing
 * work instead of changing indents directly. When the tagged token is entered, each token is
 * reduced to a terminal and an AlignTerminalPostIndentTask is added to the IndentData; leaving the
 * token does nothing.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    /// <remarks>
    /// SELECT ProductID   
    ///    , AVG(OrderQty) AS avgQuantity  
    ///    , MAX(OrderQty) AS maxQuantity  
    /// FROM Sales.SalesOrderDetail
    /// </remarks>
    internal class AlignTokensTag : IndentTagBase
    {
        private readonly List<Token> m_tokens;

        internal AlignTokensTag(IEnumerable<Token> tokens)
        {
            m_tokens = new List<Token>(tokens);
        }

        internal override void ProcessAfter(IndentData data)
        {
        }

        internal override void ProcessBefore(IndentData data)
        {
            List<TerminalToken> terminalTokens = new List<TerminalToken>();
            foreach (Token token in m_tokens)
            {
                var terminal = token as TerminalToken;
                if (terminal != null) terminalTokens.Add(terminal);
                else
                {
                    // A nonterminal is represented by its first non-comment terminal, so a leading
                    // comment does not become the alignment point.
                    terminalTokens.Add(token.AsNonterminal.LeftmostTerminalNonComment);
                }
            }
            data.AddPostIndentTask(new AlignTerminalPostIndentTask(terminalTokens));
        }
    }
}
