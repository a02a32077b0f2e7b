/*
 * Tag that defers alignment of a set of tokens until the whole tree has been indented. A
 * nonterminal is represented by its leftmost non-comment terminal.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;


namespace SelsaRen.Common.Formatting.Formatting.Formatters.Indents
{
    internal class AlignTokensTag : IndentTagBase
    {
        private readonly List<Token> m_tokens;

        internal AlignTokensTag(IEnumerable<Token> tokens)
        {
            // The tokens are copied into a new list, so later changes to the caller's sequence
            // have no effect here.
            m_tokens = new List<Token>(tokens);
        }

        internal override void ProcessBefore(IndentData data)
        {
            // The list is built when the tag is reached, not when it is constructed, so the
            // terminals reflect the tree at that point.
            var listToProcess = new List<TerminalToken>();
            foreach (var token in m_tokens)
            {
                if (token is TerminalToken terminalToken)
                {
                    listToProcess.Add(terminalToken);
                }
                else
                {
                    listToProcess.Add(token.AsNonterminal.LeftmostTerminalNonComment);
                }
            }
            // The task is only queued here. It runs in ExecutePostIndentTasks after every terminal
            // has its indent.
            data.AddPostIndentTask(new AlignTerminalPostIndentTask(listToProcess));
        }

        internal override void ProcessAfter(IndentData data)
        {
            //do nothing
        }
    }
}
