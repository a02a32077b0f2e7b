using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Tokens.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Where part of SQL query used as WHERE clause (in UPDATE, SELECT or DELETE statements).
    /// </summary>
    class WhereClause : Statement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WhereClause"/> class.
        /// </summary>
        /// <param name="splitByGoResult">The parent SplitByGOResult.</param>
        /// <param name="beginLocation">The first token location in WHERE clause statement.</param>
        /// <param name="location">The location of the WHERE clause (SELECT, UPDATE or DELETE).</param>
        internal WhereClause(SplitByGoResult splitByGoResult, Location beginLocation, WhereLocation location)
            : base(splitByGoResult, beginLocation, "{0}")
        {
            // The template places the WHERE text into a minimal statement of the matching kind, so
            // it can be parsed in context.
            switch (location)
            {
                case WhereLocation.Select:
                    this.SqlTemplate = "SELECT * {0}";
                    break;
                case WhereLocation.Update:
                    this.SqlTemplate = "UPDATE [*] SET a=2 {0}";
                    break;
                case WhereLocation.Delete:
                    this.SqlTemplate = "DELETE FROM a {0}";
                    break;
                // An unlisted location keeps the bare "{0}" template from the base constructor.
                default:
                    return;
            }
        }
    }
}
