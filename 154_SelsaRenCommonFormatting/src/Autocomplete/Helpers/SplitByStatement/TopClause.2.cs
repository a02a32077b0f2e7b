/*
 * Adds nothing to Statement: both constructors pass their arguments straight to the base, one with
 * a begin location and one without.
 */
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Top clause
    /// </summary>
    internal class TopClause : Statement
    {
        internal TopClause(SplitByGoResult splitByGoResult, Location beginLocation, string sqlTemplate)
            : base(splitByGoResult, beginLocation, sqlTemplate)
        {
        }

        internal TopClause(SplitByGoResult splitByGoResult, string sqlTemplate)
            : base(splitByGoResult, sqlTemplate)
        {
        }
    }
}
