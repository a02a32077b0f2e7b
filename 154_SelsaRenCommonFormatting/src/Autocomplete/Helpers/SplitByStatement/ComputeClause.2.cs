/*
 * Splits a clause's terminals into child statements, one per token with id BY_ID. Each child
 * starts at that token and keeps every following token up to the next one. Children reuse this
 * clause's SqlTemplate.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class ComputeClause : Statement
    {
        #region Fields

        private readonly List<Statement> m_childs = new List<Statement>();

        #endregion

        #region Constructors

        internal ComputeClause(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation, "SELECT * FROM * {0}")
        {
        }

        #endregion

        #region Public Methods

        public override IEnumerable<Statement> GetChilds()
        {
            return m_childs;
        }

        #endregion

        #region Protected and Internal Methods

        protected override void InternalInitializeChilds()
        {
            const int BY_ID = 323;

            // Example: tokens t0 t1 B t2 B t3, where B has id BY_ID, give two children, [B t2] and
            // [B t3]. Until the first B, currentStatement is null, so t0 and t1 go to no child.
            Statement currentStatement = null;
            for (int i = 0; i < Terminals.Count; i++)
            {
                int terminalId = Terminals[i].Symbol.Index;
                switch (terminalId)
                {
                    case BY_ID:
                        currentStatement = new Statement(SplitByGoResult, Terminals[i].Location, SqlTemplate);
                        m_childs.Add(currentStatement);
                        break;
                }

                if (currentStatement != null)
                {
                    currentStatement.Terminals.Add(Terminals[i]);
                }
            }
        }

        #endregion
    }
}
