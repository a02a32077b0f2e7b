/*
 * Splits a CREATE or ALTER FUNCTION statement into two children: a declaration holding the header
 * tokens and a body that starts at the first BEGIN, RETURN or EXTERNAL token. The body type
 * follows that token: a BeginEndStatement, a ReturnStatement, or a plain Statement, the last two
 * parsed inside a minimal function template. Each token goes to whichever child is current when it
 * is reached, so the starting keyword becomes the body's first token.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents with CREATE/ALTER FUNCTION statement
    /// </summary>
    internal class CreateAlterFunctionStatement : Statement
    {
        private Statement m_body;
        private Statement m_declaration;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="statement">Part of statement</param>
        internal CreateAlterFunctionStatement(Statement statement)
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
            // The body is null when none of the three keywords appears, so callers must allow a
            // null entry.
            return new Statement[] { m_declaration, m_body };
        }

        /// <summary>
        /// Overriden method called after the first Terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // The declaration is created before the scan, so it is never null, unlike the body.
            m_declaration = new Statement(SplitByGoResult, new SelsaRen.Common.GrammarParser.Location(), "{0} AS BEGIN END");

            Statement currentChild = m_declaration;

            foreach (TerminalToken terminalToken in Terminals)
            {
                switch (terminalToken.Symbol.Index)
                {
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Begin:
                        // Only the first marker opens the body; later BEGIN, RETURN or EXTERNAL
                        // tokens, such as those inside a BEGIN block, stay in it as ordinary
                        // tokens.
                        if (m_body == null)
                        {
                            m_body = new BeginEndStatement(SplitByGoResult, terminalToken.Location);
                            currentChild = m_body;
                        }
                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Return:
                        if (m_body == null)
                        {
                            m_body = new ReturnStatement(SplitByGoResult, terminalToken.Location, "CREATE FUNCTION f1 () RETURNS int AS {0}");
                            currentChild = m_body;
                        }
                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.External:
                        if (m_body == null)
                        {
                            m_body = new Statement(SplitByGoResult, terminalToken.Location, "CREATE FUNCTION f1 () RETURNS int AS {0}");
                            currentChild = m_body;
                        }
                        break;
                }

                currentChild?.Terminals.Add(terminalToken);
            }
        }
    }
}
