/*
 * Splits a procedure definition into a header and a body at its first qualifying 156 token. That
 * token goes into neither part. A 156 that directly follows a 1570 token stays in the header
 * instead of splitting, because asKeyWordPresented is set by 1570 and cleared by every other
 * token. After the split, later 156 tokens are added to the body.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Create procedure statement
    /// </summary>
    [SuppressMessage(
         "SelsaRenRules",
         "AX1201:SelsaRenRules has found a syntax violation inside the current assembly. Violating type: 'AXS1003: Generic collections should be used instead of the legacy ArrayList or CollectionBase types.' ",
         Justification = "Suppressed in the scope of 6.0 code review.")]
    internal class CreateAlterProcedureStatement : Statement
    {
        Statement m_declaration;
        /// <summary>
        /// Stays null if no 156 qualifies; GetChilds then returns null as its second element.
        /// </summary>
        BodyStatement m_body;

        public CreateAlterProcedureStatement(Statement statement)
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
            m_declaration = new Statement(SplitByGoResult, new Location(), "{0} AS");
            Statement statement = m_declaration;
            // True only while the previous token was 1570. Example: 1570, 156, X, 156, Y keeps the
            // first 156 in the header and splits at the second, so Y goes to the body.
            bool asKeyWordPresented = false;

            foreach (TerminalToken terminal in Terminals)
            {
                switch (terminal.Symbol.Index)
                {
                    // as
                    case 156:
                        if (!asKeyWordPresented && null == m_body)
                        {
                            m_body = new BodyStatement(SplitByGoResult, new Location(), "CREATE PROC p1 AS {0}");
                            statement = m_body;
                            // continue keeps the separator out of both parts.
                            continue;
                        }
                        asKeyWordPresented = false;
                        break;
                    case 1570:
                        asKeyWordPresented = true;
                        break;
                    default:
                        // not consider "AS" keyword between  akeyword "CREATE PROC(EDURE)" or "ALTER PROC(EDURE)" and keyword "TYPE" as separator
                        asKeyWordPresented = false;
                        break;
                }
                statement.Terminals.Add(terminal);
            }
        }
    }
}
