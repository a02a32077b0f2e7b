/*
 * Wraps a parenthesized data source by moving the tokens inside the brackets into one DataSource
 * child, which then splits its own children and is returned as the only child.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class AliasDataSource : Statement
    {
        #region Constructors

        internal AliasDataSource(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation, "SELECT * FROM {0}")
        {
        }

        #endregion

        #region Properties

        public override bool IsStatement => false;

        #endregion

        #region Public Functions

        public override System.Collections.Generic.IEnumerable<Statement> GetChilds()
        {
            // The array holds the current dataSource, which is null before initialization or when
            // nothing sits between the brackets.
            return new Statement[] { dataSource };
        }

        #endregion

        #region Protected Functions

        protected override void InternalInitializeChilds()
        {
            // Index 0 is treated as the opening parenthesis, and the scan starts at 1 and stops at
            // its match, so neither bracket reaches the child.
            TerminalToken parenToken = TerminalsHelper.GetMatchingParentheses(Terminals, 0);

            for (var i = 1; i < Terminals.Count; i++)
            {
                if (Terminals[i] == parenToken)
                {
                    break;
                }
                // The child is created at the first inner token so that its location is that
                // token's.
                if (dataSource == null)
                {
                    dataSource = new DataSource(this.SplitByGoResult, Terminals[i].Location);
                }

                dataSource.Terminals.Add(Terminals[i]);
            }
            if (dataSource != null)
            {
                dataSource.InitializeChilds();
            }
        }

        #endregion

        #region Fields

        private DataSource dataSource;

        #endregion
    }
}
