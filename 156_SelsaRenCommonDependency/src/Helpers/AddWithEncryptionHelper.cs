/*
 * Inspects and rewrites the token stream of a parsed statement. One method walks the statement's
 * terminals from leftmost to rightmost, looking for a token whose grammar symbol index equals a
 * fixed constant. The other rebuilds statement text into a StringBuilder. It inserts a given line
 * before the first non-comment terminal reached from a starting token, then copies every later
 * terminal, with its preceding whitespace and comments, up to the rightmost terminal of the
 * starting token's parent.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using System.Text;

namespace SelsaRen.Common.Dependency.Helpers
{
    /// <summary>
    /// Contains methods for Add with Encryption option changes.
    /// </summary>
    internal class AddWithEncryptionHelper
    {
        /// <summary>
        /// Symbol index compared against each terminal's Symbol.Index, so it has to agree with the
        /// numbering in the loaded grammar's symbol table.
        /// </summary>
        private const int EncryptionSymbolIndex = 675;

        /// <summary>
        /// Returns true if that object already has Encryption option.
        /// </summary>
        /// <param name="root">Parsed object.</param>
        internal static bool AlreadyExistEncryptionOption(NonterminalToken root)
        {
            TerminalToken token = root.LeftmostTerminal;
            TerminalToken lastToken = root.RightmostTerminal;

            while (token != null)
            {
                if (token.Symbol.Index == EncryptionSymbolIndex)
                {
                    return true;
                }
                // Stopping at the root's rightmost terminal keeps the search within this
                // statement's tokens; a null NextTerminal also ends the walk with false.
                if (token == lastToken)
                {
                    return false;
                }
                token = token.NextTerminal;
            } 
                
            return false;
        }

        /// <summary>
        /// Adding string to end of TSQL text.
        /// </summary>
        /// <param name="stringBuilder">StringBuilder with TSQL text.</param>
        /// <param name="nextToken">Last token</param>
        /// <param name="text">Text that must be added.</param>
        private static void GetStringToEnd(ref StringBuilder stringBuilder, Token nextToken, string text)
        {
            TerminalToken terminalToken;
            TerminalToken lastToken = nextToken.Parent.RightmostTerminal;

            // Finds the first terminal at or after nextToken, stepping over nonterminals that
            // contain no terminals; if the siblings run out, the text is simply appended with a
            // line break.
            while(true)
            {
                if (nextToken == null)
                {
                    stringBuilder.Append(text);
                    stringBuilder.Append("\r\n");
                    return;
                }

                if (nextToken is TerminalToken)
                {
                    terminalToken = nextToken.AsTerminal;
                    break;
                }

                terminalToken = nextToken.AsNonterminal.LeftmostTerminal;

                if (terminalToken != null)
                    break;

                nextToken = nextToken.Next;
            }   

            bool addingText = true;

            while (true)
            {
                if (addingText)
                {
                    if (terminalToken is CommentToken)
                    {
                        stringBuilder.Append(terminalToken.TextWithGarbage);
                    }
                    else
                    {
                        stringBuilder.Append(terminalToken.PrecedingGarbageText);
                        stringBuilder.Append(text);
                        stringBuilder.Append("\r\n");
                        stringBuilder.Append(terminalToken.Text);
                        addingText = false;
                    }
                }
                else
                {
                    stringBuilder.Append(terminalToken.TextWithGarbage);
                }

                if (terminalToken == lastToken)
                    break;

                terminalToken = terminalToken.NextTerminal;
            }
        }
    }
}
