/*
 * Statement type for the tokens split off after TOP; it adds no behaviour, and its constructors
 * pass the split result, optional start location and SQL template to the base.
 */
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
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
