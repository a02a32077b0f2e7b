/*
 * Splits a view definition into a header and a body at its first 156 token, leaving that token out
 * of both parts. The header template appends AS SELECT * so the header parses as a complete view,
 * and the body is wrapped in a fixed CREATE VIEW header. Later 156 tokens stay in the body.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Create view statement
    /// </summary>
    [SuppressMessage(
         "SelsaRenRules",
         "AX1201:SelsaRenRules has found a syntax violation inside the current assembly. Violating type: 'AXS1003: Generic collections should be used instead of the legacy ArrayList or CollectionBase types.' ",
         Justification = "Suppressed in the scope of 6.0 code review.")]
    internal class CreateAlterViewStatement : Statement
    {
        Statement m_declaration;
        /// <summary>
        /// Stays null when no 156 token occurs; GetChilds then returns null as its second element.
        /// </summary>
        Statement m_body;

        public CreateAlterViewStatement(Statement statement)
            : base(statement, true)
        {
        }

        public override bool IsStatement
        {
            get { return true; }
        }

        /// <summary>
        /// Get child
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<Statement> GetChilds()
        {
            return new Statement[] { m_declaration, m_body };
        }

        /// <summary>
        /// Internal initialize childs
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // The header starts with an empty location; nothing here sets it.
            m_declaration = new Statement(SplitByGoResult, new Location(), "{0} AS SELECT *");
            Statement statement = m_declaration;
            foreach (TerminalToken terminal in Terminals)
            {
                if (terminal.Symbol.Index == 156 && null == m_body)
                {
                    m_body = new BodyStatement(SplitByGoResult, new Location(), "CREATE VIEW v1 AS {0}");
                    statement = m_body;
                    // continue keeps the separator token out of both parts.
                    continue;
                }
                statement.Terminals.Add(terminal);
            }
        }
    }
}
