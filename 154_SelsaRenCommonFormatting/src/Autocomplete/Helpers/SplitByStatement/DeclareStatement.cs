/*
 * Pulls the cursor query out of a DECLARE or SET statement and keeps it as a single
 * SelectStatement child, dropping all tokens before that query. The state machine skips ahead to
 * FOR or '=', then waits for SELECT, keeping only the opening brackets that lead straight into it,
 * and from SELECT on it copies every remaining token. Without a SELECT, no child is created.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents with DECLARE statement
    /// </summary>
    internal class DeclareStatement : Statement
    {
        /// <summary>
        /// Select statement representation of DECLARE statement
        /// </summary>
        private SelectStatement m_selectStatement;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="statement">Part of statement</param>
        public DeclareStatement(Statement statement)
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
            if (m_selectStatement != null)
            {
                return new Statement[] { m_selectStatement };
            }

            return new Statement[0];
        }

        /// <summary>
        /// Overriden method called after the first Terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // meet is a state: 0 waits for DECLARE or '=', 1 waits for FOR or '=', 2 looks for SELECT,
            // and 3 copies the remaining tokens into the select.
            int meet = 0;

            // Holds the '(' tokens met in state 2 since the last other token, so brackets that
            // wrap the query are kept with it.
            List<TerminalToken> expression = new List<TerminalToken>();

            for (int i = 0; i < Terminals.Count; i++)
            {
                switch (meet)
                {
                    case 0:

                        if ((int)Terminals[i].Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Declare)
                        {
                            // DECLARE is checked first, so a token that moves to state 1 cannot
                            // also count as an '='.
                            meet++;
                        }

                        // '=' jumps straight to state 2, for SET @c = CURSOR FOR ... style input.
                        if ((int)Terminals[i].Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Equality)
                        {
                            meet = meet + 2;
                        }

                        continue;
                    case 1:

                        if (((int)Terminals[i].Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.For) ||
                            ((int)Terminals[i].Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Equality))
                        {
                            meet++;
                        }

                        continue;
                    case 2:

                        switch (Terminals[i].Symbol.Index)
                        {
                            case (int)SelsaRenMssqlTSqlConstants.Symbols.LRoundBracket:
                                {
                                    // Reading Terminals[i - 1] is in range because state 2 is
                                    // reached only after at least one earlier token was consumed.
                                    // The bracket right after FOR or '=' is dropped; for example,
                                    // 'FOR ((SELECT' keeps only the second '(' before SELECT.
                                    if (((int)Terminals[i - 1].Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.For) ||
                                        ((int)Terminals[i - 1].Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Equality))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        expression.Add(Terminals[i]);
                                    }

                                    continue;
                                }
                            case (int)SelsaRenMssqlTSqlConstants.Symbols.Select:
                                {
                                    // The child's location is that of the first kept bracket, or
                                    // of SELECT when no bracket was kept.
                                    m_selectStatement = new SelectStatement(SplitByGoResult, expression.Count > 0 ? expression[0].Location : Terminals[i].Location);
                                    m_selectStatement.Terminals.AddRange(expression);
                                    expression.Clear();

                                    // SELECT is added after the collected brackets, so the child's
                                    // tokens keep source order.
                                    m_selectStatement.Terminals.Add(Terminals[i]);
                                    meet++;

                                    continue;
                                }
                        }

                        // Any other token clears the collected brackets, so only a run directly
                        // before SELECT survives.
                        expression.Clear();

                        continue;
                    case 3:
                        break;
                    default:
                        {
                            continue;
                        }
                }

                m_selectStatement?.Terminals.Add(Terminals[i]);
            }

            // Initialized only when a SELECT was found; GetChilds then returns this child, and
            // otherwise an empty array.
            m_selectStatement?.InitializeChilds();
        }
    }
}
