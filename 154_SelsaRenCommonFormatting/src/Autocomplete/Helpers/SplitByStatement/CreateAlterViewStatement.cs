using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents with CREATE/ALTER Views statement
    /// </summary>
    internal class CreateAlterViewStatement : Statement
    {
        private Statement m_body;
        private Statement m_declaration;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="statement">Part of statement</param>
        public CreateAlterViewStatement(Statement statement)
            : base(statement, true)
        { }

        /// <summary>
        /// Overriden property
        /// </summary>
        public override bool IsStatement
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the childs statements childs
        /// </summary>
        /// <returns>the childs</returns>
        public override IEnumerable<Statement> GetChilds()
        {
            return new Statement[] { m_declaration, m_body };
        }

        /// <summary>
        /// Overriden method called after the first Terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            m_declaration = new Statement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "{0} AS SELECT *");

            Statement currentChild = m_declaration;

            foreach (TerminalToken terminalToken in Terminals)
            {
                // The first AS splits the header from the body and is dropped; the header template
                // adds AS SELECT * so it parses alone.
                if ((int)terminalToken.Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.As && m_body == null)
                {
                    m_body = new BodyStatement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "CREATE VIEW v1 AS {0}");
                    currentChild = m_body;
                    continue;
                }

                currentChild.Terminals.Add(terminalToken);
            }
        }
    }
}
