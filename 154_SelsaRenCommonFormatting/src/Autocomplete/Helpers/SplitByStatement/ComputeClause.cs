using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents with COMPUTE clause.
    /// Example: COMPUTE SUM(SalesQuota) BY Title; GO
    /// </summary>

    internal class ComputeClause : Statement
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="splitByGoResult">Owner</param>
        /// <param name="beginLocation">Location where the statement starts</param>
        internal ComputeClause(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation, "SELECT * FROM * {0}")
        { }

        /// <summary>
        /// Gets the childs statements
        /// </summary>
        /// <returns>The childs</returns>
        public override IEnumerable<Statement> GetChilds()
        {
            return m_childs;
        }

        /// <summary>
        /// Overriden method called after the first terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // Tokens before the first COMPUTE function have no child and are dropped.
            Statement currentChild = null;

            for (int i = 0; i < Terminals.Count; i++)
            {
                // Each COMPUTE function starts a new child that takes all tokens up to the next
                // function, for example SUM(a) BY b.
                if ((int)Terminals[i].Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.ComputeFunction)
                {
                    currentChild = new Statement(SplitByGoResult, Terminals[i].Location, SqlTemplate);
                    m_childs.Add(currentChild);
                }

                currentChild?.Terminals.Add(Terminals[i]);
            }
        }

        /// <summary>
        /// Childs list
        /// Each child corresponds to function
        /// </summary>
        private readonly List<Statement> m_childs = new List<Statement>();
    }
}
