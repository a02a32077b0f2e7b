/*
 * Splits an INSERT statement into up to five ordered parts: a TOP clause, the INTO keyword, the
 * destination, an OUTPUT clause, and a values source introduced by VALUES, EXEC, DEFAULT or
 * SELECT. InternalInitializeChilds first narrows the tokens past INSERT. It then builds the TOP
 * clause and peels off a leading INTO. Next it walks the rest while tracking parenthesis depth in
 * a ProcessClauseParameters object, and ProcessClause decides whether a keyword may move routing
 * into the values slot. After the walk, OUTPUT tokens are moved out of the destination into their
 * own clause, and each filled child is initialized.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents Insert statement.
    /// </summary>
    internal class InsertStatement : Statement
    {
        /// <summary>
        /// Mutable cursor shared by the token loop and ProcessClause: the current depth, the clause
        /// receiving tokens, the clause a keyword asks for, and a stack consulted when a switch is
        /// requested inside brackets.
        /// </summary>
        private class ProcessClauseParameters
        {

            /// <summary>
            /// Gets the count opened brackets.
            /// </summary>
            public int CurrentLevel { get; set; }

            /// <summary>
            /// Gets the current clause.
            /// </summary>
            public int CurrentClause { get; set; } = UNKNOWN;

            /// <summary>
            /// Gets the stack flag existing the select represents.
            /// </summary>
            public Stack<bool> ExistSelect { get; } = new Stack<bool>();

            /// <summary>
            /// Gets the target clause.
            /// </summary>
            public int TargetClause { get; set; } = UNKNOWN;
        }

        #region Fields

        /// <summary>
        /// Slot indexes follow statement order; ProcessClause relies on this when it checks whether
        /// any slot from the target onward is already filled.
        /// </summary>
        private const int DESTINATION = 2;
        private const int INTO_KEYWORD = 1;
        private const int OUTPUT = 3;
        private const int TOP_CLAUSE = 0;
        /// <summary>
        /// Marks that no clause is selected; while CurrentClause is UNKNOWN, tokens are not stored
        /// anywhere.
        /// </summary>
        private const int UNKNOWN = -1;
        private const int VALUES = 4;
        private readonly Statement[] m_clauses = new Statement[5];

        #endregion

        #region C'tor

        internal InsertStatement(Statement statement) : base(statement, isStatement: true) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a destination statement.
        /// </summary>
        public Statement Destination
        {
            get { return m_clauses[DESTINATION]; }
        }

        public override bool IsStatement { get { return true; } }

        /// <summary>
        /// Gets a values statement.
        /// </summary>
        public Statement Values
        {
            get { return m_clauses[VALUES]; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns the slot array itself, null entries included.
        /// </summary>
        public override IEnumerable<Statement> GetChilds()
        {
            return m_clauses;
        }

        #endregion

        #region Protected methods

        protected override void InternalInitializeChilds()
        {
            // Every later step works on this narrowed list rather than on Terminals.
            var terminals = TerminalsHelper.RemoveTerminalsBefore(Terminals, Keywords.INSERT);
            // The TOP-clause helper receives the same list that the INTO check and the loop read
            // afterwards.
            m_clauses[TOP_CLAUSE] = StatementsHelper.InitializeTopClause(SplitByGoResult,
                terminals,
                "INSERT {0}");

            // INTO is optional. When it leads the list, it gets its own slot and is removed, so
            // the destination starts at the table name.
            if (terminals.Count > 0 && terminals[0].Symbol.Index == Keywords.INTO)
            {
                m_clauses[INTO_KEYWORD] = new Statement(SplitByGoResult, terminals[0].Location, "INSERT {0}");
                m_clauses[INTO_KEYWORD].Terminals.Add(terminals[0]);
                terminals.RemoveAt(0);
            }

            IEnumerator<TerminalToken> terminalEnum = terminals.GetEnumerator();
            terminalEnum.Reset();
            // Routing starts in DESTINATION at depth 0; switches to VALUES go through
            // ProcessClause.
            var processClauseParameters = new ProcessClauseParameters { CurrentClause = DESTINATION };

            // Only the first SELECT that actually moves routing into VALUES opens a
            // SelectStatement; any later SELECT just lands in the current clause.
            var isSelectAdded = false;
            while (terminalEnum.MoveNext())
            {
                if (terminalEnum.Current != null)
                {
                    var symbolIndex = terminalEnum.Current.Symbol.Index;
                    switch (symbolIndex)
                    {
                        // Depth is tracked here, and the bracket token itself is still appended
                        // below.
                        case Symbols.LParenthesis:
                            processClauseParameters.CurrentLevel++;
                            break;
                        case Symbols.RParenthesis:
                            processClauseParameters.CurrentLevel--;
                            break;
                        // VALUES and EXEC ask for the values slot; whether the switch happens
                        // depends on depth, via ProcessClause.
                        case Keywords.VALUES:
                        case Keywords.EXEC:
                            processClauseParameters.TargetClause = VALUES;
                            ProcessClause(processClauseParameters);
                            break;
                        // For DEFAULT VALUES, the switch into VALUES is detected by comparing the
                        // clause before and after ProcessClause. A DEFAULT already inside a VALUES
                        // list leaves the slot untouched.
                        case Keywords.DEFAULT:
                            var wasValuesClause = processClauseParameters.CurrentClause == VALUES;
                            processClauseParameters.TargetClause = VALUES;
                            ProcessClause(processClauseParameters);
                            if (!wasValuesClause && processClauseParameters.CurrentClause == VALUES)
                            {
                                // The values slot is replaced by a new Statement built with
                                // isStatement: true and no location or template, and the DEFAULT
                                // token is appended to it below.
                                m_clauses[processClauseParameters.CurrentClause]
                                    = new Statement(SplitByGoResult, isStatement: true);
                            }
                            break;
                        case Keywords.SELECT:
                            if (!isSelectAdded && processClauseParameters.CurrentClause != VALUES)
                            {
                                // In "INSERT INTO t (SELECT ...)" the '(' before SELECT has
                                // already been appended to the destination. It is taken back out,
                                // and depth drops by its count so ProcessClause sees depth 0.
                                // Example: destination [t, (] at depth 1 becomes [t] at depth 0,
                                // and routing switches to VALUES.
                                var openBrackets = RemoveAllOpenBracketsAtEnd(m_clauses[processClauseParameters.CurrentClause]);
                                processClauseParameters.CurrentLevel -= openBrackets.Count;
                                processClauseParameters.TargetClause = VALUES;
                                ProcessClause(processClauseParameters);

                                if (processClauseParameters.CurrentClause == VALUES)
                                {
                                    if (openBrackets.Count > 0)
                                    {
                                        // The removed brackets open the SelectStatement, placed at
                                        // the first bracket's location, and depth is restored. The
                                        // SELECT token itself is appended by the code below.
                                        m_clauses[processClauseParameters.CurrentClause] = new SelectStatement(SplitByGoResult, openBrackets[0].Location);
                                        m_clauses[processClauseParameters.CurrentClause].Terminals.AddRange(openBrackets);
                                        processClauseParameters.CurrentLevel += openBrackets.Count;
                                    }
                                    else
                                    {
                                        m_clauses[processClauseParameters.CurrentClause]
                                            = new SelectStatement(SplitByGoResult, terminalEnum.Current.Location);
                                    }
                                    // The flag is set only after a successful switch, so a SELECT
                                    // whose switch was refused does not block a later one.
                                    isSelectAdded = true;
                                }
                            }
                            break;
                    }

                    // The current token, including any keyword that just switched the clause,
                    // joins the current clause; the clause is created lazily at that token's
                    // location.
                    if (processClauseParameters.CurrentClause != UNKNOWN)
                    {
                        if (m_clauses[processClauseParameters.CurrentClause] == null)
                        {
                            m_clauses[processClauseParameters.CurrentClause] = new Statement(SplitByGoResult,
                                new Location(terminalEnum.Current.Location),
                                GenerateSqlTemplate(processClauseParameters.CurrentClause));
                        }

                        m_clauses[processClauseParameters.CurrentClause].Terminals.Add(terminalEnum.Current);
                    }
                }
            }

            // Only VALUES, EXEC, DEFAULT and SELECT switch clauses, so in "INSERT INTO t OUTPUT
            // inserted.id VALUES (1)" the OUTPUT tokens sit in the destination until they are
            // moved out here.
            if (Destination != null)
            {
                m_clauses[OUTPUT] = InitializeOutputClause(SplitByGoResult,
                    Destination.Terminals, "INSERT INTO * {0}");
            }

            // Children are initialized only after OUTPUT has been split off, so the destination
            // child sees only its remaining tokens.
            foreach (var clause in m_clauses)
            {
                clause?.InitializeChilds();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The INTO_KEYWORD and OUTPUT slots are built elsewhere with explicit templates; any such
        /// index falls to the bare "{0}" here.
        /// </summary>
        private static string GenerateSqlTemplate(int clause)
        {
            switch (clause)
            {
                case TOP_CLAUSE:
                    return "INSERT {0}";
                case DESTINATION:
                    return "INSERT INTO {0}";
                case VALUES:
                    return "INSERT INTO * {0}";
                default:
                    return "{0}";
            }
        }

        /// <summary>
        /// Moves every token from the first OUTPUT to the end into a new clause. A null list
        /// returns null, and so does an OUTPUT that is missing or first (index 0 or -1). Example:
        /// [t, OUTPUT, inserted, ., id] gives index 1; the destination keeps [t] and the clause
        /// gets the four remaining tokens.
        /// </summary>
        private static Statement InitializeOutputClause(SplitByGoResult splitByGoResult,
            List<TerminalToken> terminalTokens, string sqlTemplate)
        {
            if (terminalTokens == null)
            {
                return null;
            }

            int index = terminalTokens.FindIndex(_ => _.Symbol.Index == Keywords.OUTPUT);

            if (index > 0)
            {
                var outputClause = new Statement(splitByGoResult, terminalTokens[index].Location, sqlTemplate);

                // RemoveAt shifts the next token into position index, so the loop drains the tail
                // while reading the same index.
                while (terminalTokens.Count > index)
                {
                    outputClause.Terminals.Add(terminalTokens[index]);
                    terminalTokens.RemoveAt(index);
                }

                return outputClause;
            }

            return null;
        }

        /// <summary>
        /// Processes current clause by processClauseparameters.
        /// </summary>
        /// <param name="processClauseParameters">The process clause parameters.</param>
        private void ProcessClause(ProcessClauseParameters processClauseParameters)
        {
            // At top level a requested switch always happens.
            if (processClauseParameters.CurrentLevel == 0)
            {
                processClauseParameters.CurrentClause = processClauseParameters.TargetClause;
                return;
            }

            // Inside brackets, a switch happens only when the top of ExistSelect is false and no
            // slot from the target onward is filled; otherwise nothing changes and the keyword
            // stays in the current clause.
            if (processClauseParameters.ExistSelect.Count > 0
                && !processClauseParameters.ExistSelect.Peek())
            {
                var isNotExistClause = true;
                for (var i = processClauseParameters.TargetClause; i < m_clauses.Length; i++)
                {
                    if (m_clauses[i] != null)
                    {
                        isNotExistClause = false;
                        break;
                    }
                }

                if (isNotExistClause)
                {
                    // Pops one entry per open level and then resets depth to 0; the stack must
                    // hold at least CurrentLevel entries, since Stack.Pop throws
                    // InvalidOperationException on an empty stack.
                    for (var i = processClauseParameters.CurrentLevel; i > 0; i--)
                    {
                        processClauseParameters.ExistSelect.Pop();
                    }
                    processClauseParameters.CurrentLevel = 0;
                    processClauseParameters.CurrentClause = processClauseParameters.TargetClause;
                }
            }
        }

        /// <summary>
        /// Strips trailing '(' tokens from the statement and returns them. Example: [t, (, (]
        /// leaves [t] and returns both brackets. A null statement or null token list yields an
        /// empty list.
        /// </summary>
        private static List<TerminalToken> RemoveAllOpenBracketsAtEnd(Statement statement)
        {
            var removedTerminals = new List<TerminalToken>();

            if (statement != null
                && statement.Terminals != null)
            {
                for (var i = statement.Terminals.Count - 1; i >= 0; i--)
                {
                    if (statement.Terminals[i].Symbol.Index != Symbols.LParenthesis)
                    {
                        break;
                    }

                    removedTerminals.Add(statement.Terminals[i]);
                    statement.Terminals.RemoveAt(i);
                }
            }

            // Tokens were collected from the end backwards, so reversing restores source order.
            removedTerminals.Reverse();
            return removedTerminals;
        }

        #endregion
    }
}
