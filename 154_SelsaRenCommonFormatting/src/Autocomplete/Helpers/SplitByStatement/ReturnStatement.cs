/*
 * A RETURN statement node that does no child splitting of its own and always reports itself as a
 * statement. Its three constructors only forward to the base class, either wrapping an existing
 * statement or starting from a location and template.
 */
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents Return statement.
    /// </summary>
    internal class ReturnStatement : Statement
    {
        #region C'tor

        /// <summary>
        /// Wraps an existing statement as a statement-level node.
        /// </summary>
        public ReturnStatement(Statement statement) : base(statement, isStatement: true) { }

        internal ReturnStatement(SplitByGoResult splitByGoResult, Location beginLocation, string sqlTemplate)
            : base(splitByGoResult, beginLocation, sqlTemplate)
        {
        }

        internal ReturnStatement(SplitByGoResult splitByGoResult, SyntaxHighlighting.Location beginLocation, string sqlTemplate)
            : base(splitByGoResult, beginLocation, sqlTemplate)
        {
        }

        #endregion

        #region Overrides

        public override bool IsStatement { get { return true; } }

        #endregion
    }
}
