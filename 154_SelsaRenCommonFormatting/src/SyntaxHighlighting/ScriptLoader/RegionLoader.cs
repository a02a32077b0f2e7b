/*
 * Reports each matched statement to the highlighter as a script region spanning from its begin
 * location to its end location, with no validation or further processing.
 */
using System;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptLoader
{
    class RegionLoader : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            // The end location uses the same false flag that the loaders use for action locations.
            context.Highlighter.AddScriptRegion(new Location(SelsaRen.Common.Formatting.Helpers.ParsedTreeHelper.GetBeginLocation(token)),
                                                new Location(SelsaRen.Common.Formatting.Helpers.ParsedTreeHelper.GetEndLocation(token, false)));
        }

    }
}
