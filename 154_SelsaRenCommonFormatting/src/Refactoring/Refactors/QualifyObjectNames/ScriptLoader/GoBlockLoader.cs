/*
 * Records the location of a batch-separator token with the script objects handler, wrapped in a
 * new Location.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames.ScriptLoader
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class GoBlockLoader : Refactor
    {
        public GoBlockLoader(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            refactorContextSettings.ScriptObjectsHandler.AddGoLine(new Location(token.Location));
        }
    }
}
