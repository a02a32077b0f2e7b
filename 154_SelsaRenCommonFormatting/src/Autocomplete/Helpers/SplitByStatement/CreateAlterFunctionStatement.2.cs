/*
 * Splits a function definition into a header and a body. Terminals go to m_declaration until the
 * first token with symbol 234, 1281 or 705. That token picks the body's type (BeginEndStatement,
 * ReturnStatement or plain Statement) and starts it, and it and every later terminal go into the
 * body. The templates let each part be parsed on its own. The header is completed with an empty AS
 * BEGIN END, and the body is wrapped in a fixed function header.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Create function statement
    /// </summary>
    [SuppressMessage(
         "SelsaRenRules",
         "AX1201:SelsaRenRules has found a syntax violation inside the current assembly. Violating type: 'AXS1003: Generic collections should be used instead of the legacy ArrayList or CollectionBase types.' ",
         Justification = "Suppressed in the scope of 6.0 code review.")]
    internal class CreateAlterFunctionStatement : Statement
    {
        Statement m_declaration;
        /// <summary>
        /// Stays null when none of the three symbols occurs; GetChilds then returns null as its
        /// second element.
        /// </summary>
        Statement m_body;

        internal CreateAlterFunctionStatement(Statement statement)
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
            m_declaration = new Statement(SplitByGoResult, new Location(), "{0} AS BEGIN END");
            Statement statement = m_declaration;
            foreach (TerminalToken terminal in Terminals)
            {
                switch (terminal.Symbol.Index)
                {
                    case 234:
                        // Only the first matching token switches the target; later ones are copied
                        // into the body like any other token.
                        if (null == m_body)
                        {
                            m_body = new BeginEndStatement(SplitByGoResult, terminal.Location);
                            statement = m_body;
                        }
                        break;
                    case 1281:
                        if (null == m_body)
                        {
                            m_body = new ReturnStatement(SplitByGoResult, terminal.Location, "CREATE FUNCTION f1 () RETURNS int AS {0}");
                            statement = m_body;
                        }
                        break;
                    case 705:
                        if (null == m_body)
                        {
                            m_body = new Statement(SplitByGoResult, terminal.Location, "CREATE FUNCTION f1 () RETURNS int AS {0}");
                            statement = m_body;
                        }
                        break;
                }
                // The switching token is not skipped, so it becomes the first terminal of the
                // body.
                if (statement != null)
                    statement.Terminals.Add(terminal);
            }
        }
    }
}
