/*
 * Qualifies the sequence name that follows a next-value-for expression. Format finds the name
 * nonterminal by grammar symbol index and passes it, with the sequence object type and the
 * context's metadata helper, to the shared tree helper.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    using Common.GrammarParser.Tokens;
    using Common.Refactoring.Enums;
    using Common.Refactoring.Refactors;
    using Formatting;
    using Helpers;
    using ParsedTreeHelper = SelsaRen.Common.Formatting.Helpers.ParsedTreeHelper;

    /// <summary>
    /// Sequence refactor class
    /// </summary>
    internal class QualifyNameNextValueFor : Refactor
    {
        private const int SequenceNameSymbol = 2398;

        public QualifyNameNextValueFor(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // The "as" cast gives null for a missing child and also for a child that is a
            // terminal, and either case skips the refactor.
            NonterminalToken complexToken = token.AsNonterminal.FindTokenNonRecursive(SequenceNameSymbol) as NonterminalToken;
            if (complexToken == null)
            {
                return;
            }

            // Lookup and rewriting are left to the shared helper rather than done inline as in the
            // alter-procedure refactor.
            ParsedTreeHelper.QualifyObjectName(complexToken, SqlTypes.Sequence, refactorContextSettings.MetadataHelper);
        }
    }
}
