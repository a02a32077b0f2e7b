/*
 * Splits a CREATE or ALTER PROCEDURE statement into a declaration and a body at the first AS that
 * does not directly follow EXECUTE. That AS token is placed in neither child, and the body's
 * template supplies it. skipNext gives one token of look-back, so the AS of an EXECUTE AS option
 * stays in the declaration.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents with CREATE/ALTER PROC statement
    /// </summary>
    internal class CreateAlterProcedureStatement : Statement
    {
        private BodyStatement m_body;
        private Statement m_declaration;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="statement">Part of statement</param>
        public CreateAlterProcedureStatement(Statement statement)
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
            // The body is null when no qualifying AS is found.
            return new Statement[] { m_declaration, m_body };
        }

        /// <summary>
        /// Overriden method called after the first terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            m_declaration = new Statement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "{0} AS");

            Statement currentChild = m_declaration;
            // Example: in 'WITH EXECUTE AS OWNER AS SELECT 1', EXECUTE sets the flag, the first AS
            // clears it and stays in the declaration, and the second AS starts the body.
            bool skipNext = false;

            foreach (TerminalToken terminalToken in Terminals)
            {
                switch (terminalToken.Symbol.Index)
                {
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.As:
                        // Once the body exists, every later AS lands in the else branch, which
                        // only clears the flag, and the token is added to the body.
                        if (skipNext==false && m_body == null)
                        {
                            m_body = new BodyStatement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "CREATE PROC p1 AS {0}");
                            currentChild = m_body;
                            continue;
                        }
                        else
                        {
                            skipNext = false;
                        }

                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Execute:
                        skipNext = true;
                        break;
                    default:
                        skipNext = false;
                        break;
                }

                currentChild.Terminals.Add(terminalToken);
            }
        }

    }
}
