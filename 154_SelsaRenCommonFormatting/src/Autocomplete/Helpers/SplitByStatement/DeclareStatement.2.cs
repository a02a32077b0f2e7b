/*
 * Looks inside a declaration for an embedded query and exposes it as the only child.
 * InternalInitializeChilds runs a four-state scan. A 420 token moves to state 1, where a 754 token
 * moves on to state 2; a 36 token moves straight to state 2. In state 2 a 1341 token starts the
 * SelectStatement, carrying with it the run of 16 tokens just before it. In state 3 every
 * remaining token is appended, and the child is initialized once the scan ends.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Declare statement
    /// </summary>
    internal class DeclareStatement : Statement
    {
        SelectStatement m_selectStatement = null;

        /// <summary>
        /// Create new DeclareStatement
        /// </summary>
        /// <param name="statement">Statement</param>
        public DeclareStatement(Statement statement)
            : base(statement, true)
        {
        }

        public override bool IsStatement
        {
            get { return true; }
        }

        /// <summary>
        /// Получить дочерние элементы
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<Statement> GetChilds()
        {
            // Returns an empty array, not null, when no query was found.
            if (m_selectStatement != null)
                return new Statement[] { m_selectStatement };
            return new Statement[] { };
        }

        /// <summary>
        /// Internal initialize childs
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            const int INAPPROPRIATE_STATE = 0;
            const int SELECT_AFTER_EQUAL_ALLOWED = 1;
            const int SELECT_BEGIN = 2;
            const int SELECT_IN_PROGRESS = 3;

            int state = INAPPROPRIATE_STATE;

            List<TerminalToken> selectColumnsPreviousTokens = new List<TerminalToken>();
            // States only move forward. State 0 ignores every token except 420 and 36, and state 1
            // waits for 754 indefinitely.
            for (int i = 0; i < Terminals.Count; i++)
                switch (state)
                {
                    // State 0
                    case INAPPROPRIATE_STATE:
                        if (Terminals[i].Symbol.Index == 420)
                            state = SELECT_AFTER_EQUAL_ALLOWED;
                        if (Terminals[i].Symbol.Index == 36)
                            state = SELECT_BEGIN;
                        break;
                    // State 1
                    case SELECT_AFTER_EQUAL_ALLOWED:
                        if (Terminals[i].Symbol.Index == 754)
                        {
                            state = SELECT_BEGIN;
                            continue;
                        }
                        break;
                    // State 2
                    case SELECT_BEGIN:
                        switch (Terminals[i].Symbol.Index)
                        {
                            case 1341:
                                // The query starts at the first collected 16 token if there is
                                // one, otherwise at the 1341 token itself.
                                m_selectStatement = new SelectStatement(SplitByGoResult, selectColumnsPreviousTokens.Count > 0 ? selectColumnsPreviousTokens[0].Location : Terminals[i].Location);
                                m_selectStatement.Terminals.AddRange(selectColumnsPreviousTokens);
                                selectColumnsPreviousTokens.Clear();
                                m_selectStatement.Terminals.Add(Terminals[i]);
                                state = SELECT_IN_PROGRESS;
                                continue;
                            case 16:
                                // i - 1 is in range because state 2 is entered only after at least
                                // one token. A 16 right after 754 or 36 is skipped, not collected.
                                // Example: 36, 16, 16, 1341, X skips the first 16 and yields a
                                // query of 16, 1341, X starting at the second 16.
                                if (Terminals[i - 1].Symbol.Index == 754 ||
                                    Terminals[i - 1].Symbol.Index == 36)
                                    continue;
                                selectColumnsPreviousTokens.Add(Terminals[i]);
                                continue;
                            default:
                                // Any other token breaks the run, so only the 16 tokens directly
                                // before 1341 are kept.
                                selectColumnsPreviousTokens.Clear();
                                continue;
                        }
                    // State 3
                    case SELECT_IN_PROGRESS:
                        if (m_selectStatement != null)
                            m_selectStatement.Terminals.Add(Terminals[i]);
                        break;
                }
            if (m_selectStatement != null)
                m_selectStatement.InitializeChilds();
        }
    }
}
