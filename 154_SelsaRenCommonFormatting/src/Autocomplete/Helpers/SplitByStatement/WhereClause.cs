/*
 * WHERE clause whose SQL template depends on the enclosing statement kind: SELECT, UPDATE and
 * DELETE each get a prefix placed before {0}, and any other WhereLocation keeps the bare "{0}"
 * passed to the base constructor.
 */
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class WhereClause : Statement
    {
        internal WhereClause(SplitByGoResult splitByGoResult, Location beginLocation, WhereLocation location)
            : base(splitByGoResult, beginLocation, "{0}")
        {
            switch (location)
            {
                case WhereLocation.Select:
                    SqlTemplate = "SELECT * {0}";
                    break;
                case WhereLocation.Update:
                    SqlTemplate = "UPDATE [*] SET a=2 {0}";
                    break;
                case WhereLocation.Delete:
                    SqlTemplate = "DELETE FROM a {0}";
                    break;
            }
        }
    }
}
