/*
 * Hands a returns declaration to the same handler method used for declare statements. The
 * enumerator runs from the terminal just before the declaration's leftmost terminal to its
 * rightmost terminal, comments included.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames.ScriptLoader
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class ReturnsDeclarationLoader : Refactor
    {
        public ReturnsDeclarationLoader(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            NonterminalToken nonTerminal = token as NonterminalToken;
            if (nonTerminal != null)
            {
                // Starting at PreviousTerminal means the token directly before the declaration is
                // included in what the handler reads.
                using (var te = new TokenTerminalEnumerator(nonTerminal.LeftmostTerminal.PreviousTerminal, nonTerminal.RightmostTerminal))
                {
                    // The enumerator is moved onto its first terminal before the handler reads
                    // Current.
                    te.MoveNext();
                    refactorContextSettings.ScriptObjectsHandler.ProcessDeclareStatement(te);
                }
            }
        }
    }
}
