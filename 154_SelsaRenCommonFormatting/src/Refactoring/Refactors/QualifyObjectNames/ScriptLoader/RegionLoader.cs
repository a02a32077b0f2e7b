/*
 * Records the span of a region token with the script objects handler. The span runs from the begin
 * location to the end location that ParsedTreeHelper computes for that token.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames.ScriptLoader
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    class RegionLoader : Refactor
    {
        public RegionLoader(FormattingLogger logger) : base(logger) { }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Both ends are wrapped in new Location objects before being passed to
            // AddScriptRegion.
            refactorContextSettings.ScriptObjectsHandler.AddScriptRegion(
                new Location(ParsedTreeHelper.GetBeginLocation(token)), new Location(ParsedTreeHelper.GetEndLocation(token, false)));
        }
    }
}
