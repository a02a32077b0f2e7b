/*
 * Feeds a declare statement to the script objects handler. It enumerates the statement's terminals
 * from the leftmost to the rightmost non-comment terminal, moves once onto the first, and lets
 * ProcessDeclareStatement read from that position.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames.ScriptLoader
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class DeclareStatementLoader : Refactor
    {
        public DeclareStatementLoader(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            NonterminalToken nonTerminal = token as NonterminalToken;
            // Terminal tokens are ignored, because only a nonterminal has a leftmost and a
            // rightmost terminal.
            if (nonTerminal != null)
            {
                using (var te = new TokenTerminalEnumerator(nonTerminal.LeftmostTerminalNonComment, nonTerminal.RightmostTerminalNonComment))
                {
                    // Following the IEnumerator convention, the enumerator must be moved before
                    // its first element is readable. The handler starts from Current.
                    te.MoveNext();
                    refactorContextSettings.ScriptObjectsHandler.ProcessDeclareStatement(te);
                }
            }
        }
    }
}
