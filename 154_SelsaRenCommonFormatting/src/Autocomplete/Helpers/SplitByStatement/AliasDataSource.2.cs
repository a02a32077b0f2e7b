/*
 * Collects the terminals between the first token and its matching closing parenthesis into a
 * single DataSource child and initializes it. The template makes the text the FROM source of a
 * SELECT so that it can be parsed on its own.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Alias data source
    /// </summary>
    internal class AliasDataSource : Statement
    {
        internal AliasDataSource(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation, "SELECT * FROM {0}")
        {
        }

        public override bool IsStatement
        {
            get { return false; }
        }

        /// <summary>
        /// Stays null if no terminal lies between the two brackets; GetChilds then returns a
        /// one-element array holding null.
        /// </summary>
        DataSource m_dataSource = null;

        /// <summary>
        /// Get child
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<Statement> GetChilds()
        {
            return new Statement[] { m_dataSource };
        }

        /// <summary>
        /// Internal initialize childs
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // Index 0 is treated as the opening bracket, so the loop below starts at 1 and stops
            // at the token returned here.
            TerminalToken bracketClosing = TerminalsHelper.GetMatchingParentheses(Terminals, 0);

            for (int i = 1; i < Terminals.Count; i++)
            {
                if (Terminals[i] == bracketClosing)
                    break;
                if (null == m_dataSource)
                    m_dataSource = new DataSource(SplitByGoResult, Terminals[i].Location);
                m_dataSource.Terminals.Add(Terminals[i]);
            }
            if (null != m_dataSource)
                m_dataSource.InitializeChilds();
        }
    }
}
