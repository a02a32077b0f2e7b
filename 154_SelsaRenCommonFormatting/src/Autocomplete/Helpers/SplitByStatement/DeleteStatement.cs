/*
 * Splits the tokens of a DELETE statement into six clause children, kept in a fixed array indexed
 * by the clause constants: TOP, destination, OUTPUT, FROM, WHERE and OPTION. After
 * StatementsHelper takes the TOP clause, a single pass tracks bracket depth and, for each bracket
 * level, whether a SELECT occurred. Clause keywords inside subqueries therefore stay in the
 * current clause, while top-level ones switch it through ProcessClause. Each clause object is
 * created at its first token and receives every token until the next switch, and then all non-null
 * clauses are initialized.
 */
using System;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents with DELETE statement
    /// </summary>
    internal class DeleteStatement : Statement
    {
        /// <summary>
        /// Holds the delete process state
        /// </summary>
        private class ProcessClauseParameters
        {
            #region Members

            /// <summary>
            /// Bracket depth of the statement itself; clause keywords at this depth always switch
            /// clauses.
            /// </summary>
            public const int MAIN_LEVEL = 0;

            #endregion

            #region Properties

            /// <summary>
            /// Currently processed level
            /// </summary>
            public int CurrentLevel { get; set; }

            /// <summary>
            /// Currently processed clause
            /// </summary>
            public int CurrentClause { get; set; } = -1;

            /// <summary>
            /// Stored state for processed tokens
            /// </summary>
            public Stack<bool> ExistSelect { get; } = new Stack<bool>();

            /// <summary>
            /// Processed clause
            /// </summary>
            public int TargetClause { get; set; } = -1;

            #endregion
        }

        /// <summary>
        /// Index of DESTINATION
        /// </summary>
        private const int DESTINATION = 1;

        /// <summary>
        /// Index of FROM_CLAUSE
        /// </summary>
        private const int FROM_CLAUSE = 3;

        /// <summary>
        /// Index of OPTION_CLAUSE
        /// </summary>
        private const int OPTION_CLAUSE = 5;

        /// <summary>
        /// Index of OUTPUT_CLAUSE
        /// </summary>
        private const int OUTPUT_CLAUSE = 2;

        /// <summary>
        /// Index of TOP_CLAUSE
        /// </summary>
        private const int TOP_CLAUSE = 0;

        /// <summary>
        /// Index of UNKNOWN
        /// </summary>
        private const int UNKNOWN = -1;

        /// <summary>
        /// Index of WHERE_CLAUSE
        /// </summary>
        private const int WHERE_CLAUSE = 4;

        /// <summary>
        /// Clauses of delete statement
        /// </summary>
        private readonly Statement[] m_clauses = new Statement[6];

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="statement">Part of statement</param>
        internal DeleteStatement(Statement statement)
            : base(statement, true)
        { }

        /// <summary>
        /// Gets the child representing the DESTINATION
        /// </summary>
        public Statement Destination
        {
            get { return m_clauses[DESTINATION]; }
        }

        /// <summary>
        /// Gets the child representing the FROM clause
        /// </summary>
        public Statement FromClause
        {
            get { return m_clauses[FROM_CLAUSE]; }
        }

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
            // Returns the array itself, so slots for clauses absent from the input are null.
            return m_clauses;
        }

        /// <summary>
        /// Overriden method called after the first terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // InitializeTopClause and the FROM check below both work on this list, which comes
            // from RemoveTerminalsBefore for DELETE rather than from Terminals directly.
            List<TerminalToken> terminals = TerminalsHelper.RemoveTerminalsBefore(Terminals, (int)SelsaRenMssqlTSqlConstants.Symbols.Delete);

            // Add the top clause if exist
            m_clauses[TOP_CLAUSE] = StatementsHelper.InitializeTopClause(SplitByGoResult, terminals, GetSqlTemplateByClause(TOP_CLAUSE));

            // A FROM right after DELETE belongs to the target, as in DELETE FROM t; removing it
            // keeps the loop from opening FROM_CLAUSE on that token at level zero.
            if (terminals.Count > 0 && (terminals[0].Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.From))
            {
                terminals.RemoveAt(0);
            }

            IEnumerator<TerminalToken> terminalsEnumerator = terminals.GetEnumerator();

            terminalsEnumerator.Reset();

            ProcessClauseParameters processClauseParameters = new ProcessClauseParameters();

            // Set DESTINATION as current clause
            processClauseParameters.CurrentClause = DESTINATION;
            if (processClauseParameters.ExistSelect.Count > 0)
            {
                processClauseParameters.ExistSelect.Pop();
            }

            // Base entry for level zero. Each '(' pushes a false entry and each ')' at positive
            // depth pops one, so Peek reflects the innermost open bracket.
            processClauseParameters.ExistSelect.Push(true);

            while (terminalsEnumerator.MoveNext())
            {
                if (terminalsEnumerator.Current == null)
                {
                    continue;
                }

                switch (terminalsEnumerator.Current.Symbol.Index)
                {
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.LRoundBracket:
                        {
                            processClauseParameters.CurrentLevel++;
                            // A '(' opens a level that has no SELECT yet.
                            processClauseParameters.ExistSelect.Push(false);
                            break;
                        }
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.RRoundBracket:
                        {
                            // A ')' at depth zero is ignored, so depth never goes negative and the
                            // base entry stays.
                            if (processClauseParameters.CurrentLevel > 0)
                            {
                                processClauseParameters.CurrentLevel--;

                                if (processClauseParameters.ExistSelect.Count > 0)
                                {
                                    processClauseParameters.ExistSelect.Pop();
                                }
                            }

                            break;
                        }
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Select:
                        {
                            // SELECT replaces the innermost entry with true, marking that bracket
                            // level as a subquery.
                            if (processClauseParameters.ExistSelect.Count > 0)
                            {
                                processClauseParameters.ExistSelect.Pop();
                            }

                            processClauseParameters.ExistSelect.Push(true);
                            break;
                        }
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Output:
                        {
                            // Each clause keyword only names a target; ProcessClause decides
                            // whether CurrentClause changes.
                            processClauseParameters.TargetClause = OUTPUT_CLAUSE;
                            ProcessClause(processClauseParameters);
                            break;
                        }
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.From:
                        {
                            processClauseParameters.TargetClause = FROM_CLAUSE;
                            ProcessClause(processClauseParameters);
                            break;
                        }
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Where:
                        {
                            processClauseParameters.TargetClause = WHERE_CLAUSE;
                            ProcessClause(processClauseParameters);
                            break;
                        }
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Option:
                        {
                            processClauseParameters.TargetClause = OPTION_CLAUSE;
                            ProcessClause(processClauseParameters);
                            break;
                        }
                }

                if (processClauseParameters.CurrentClause != UNKNOWN)
                {
                    // The clause is created at its first token, which for a switched clause is the
                    // keyword itself, and takes that token's location. FROM and WHERE use
                    // dedicated types that are told they sit in a DELETE.
                    if (m_clauses[processClauseParameters.CurrentClause] == null)
                    {
                        switch (processClauseParameters.CurrentClause)
                        {
                            // FROM
                            case FROM_CLAUSE:
                                m_clauses[processClauseParameters.CurrentClause] = new FromClause(SplitByGoResult, terminalsEnumerator.Current.Location, FromLocation.Delete);
                                break;
                            // WHERE
                            case WHERE_CLAUSE:
                                m_clauses[processClauseParameters.CurrentClause] = new WhereClause(SplitByGoResult, terminalsEnumerator.Current.Location, WhereLocation.Delete);
                                break;
                            // DESTINATION, OUTPUT, OPTION
                            default:
                                m_clauses[processClauseParameters.CurrentClause] = new Statement(SplitByGoResult, new Location(terminalsEnumerator.Current.Location), GetSqlTemplateByClause(processClauseParameters.CurrentClause));
                                break;
                        }

                    }

                    // Tokens inside brackets go to the current clause too, so a subquery stays
                    // whole within, for example, the WHERE clause.
                    m_clauses[processClauseParameters.CurrentClause].Terminals.Add(terminalsEnumerator.Current);
                }
            }

            // Initialize child statements
            foreach (Statement clause in m_clauses)
            {
                // Clauses never reached stay null and are skipped.
                clause?.InitializeChilds();
            }
        }

        /// <summary>
        /// Gets the template corresponding to the given clause
        /// </summary>
        /// <param name="clause">Clause for template</param>
        /// <returns>The corresponding template</returns>
        private static string GetSqlTemplateByClause(int clause)
        {
            // TOP is parsed as 'DELETE {0}' and the destination as 'DELETE FROM {0}'. The later
            // clauses get a '*' target so their text follows a complete DELETE FROM.
            switch (clause)
            {
                case TOP_CLAUSE:
                    return "DELETE {0}";
                case DESTINATION:
                    return "DELETE FROM {0}";
                case OUTPUT_CLAUSE:
                    return "DELETE FROM * {0}";
                case FROM_CLAUSE:
                    return "DELETE FROM * {0}";
                case WHERE_CLAUSE:
                    return "DELETE FROM * {0}";
                case OPTION_CLAUSE:
                    return "DELETE FROM * {0}";
                default:
                    return "{0}";
            }
        }

        /// <summary>
        /// Handles the actions when a new clause is starting
        /// </summary>
        /// <param name="processClauseParameters">Process level state</param>
        private void ProcessClause(ProcessClauseParameters processClauseParameters)
        {
            // Example: in 'DELETE t WHERE id IN (SELECT id FROM s)', WHERE is at depth zero and
            // switches, while FROM is at depth one under a SELECT and stays in WHERE.
            if (processClauseParameters.CurrentLevel == ProcessClauseParameters.MAIN_LEVEL)
            {
                processClauseParameters.CurrentClause = processClauseParameters.TargetClause;
                return;
            }

            // Inside brackets without a SELECT, the keyword can still switch clauses, but only
            // when no slot from the target onward is filled yet; otherwise it stays in the current
            // clause.
            if (processClauseParameters.ExistSelect.Count == 0 || processClauseParameters.ExistSelect.Peek() == false)
            {
                bool currentClauseMissing = true;

                // Slots follow clause order, so a filled slot at or after the target means the
                // scan is already past that point. Example: a FROM inside '(x FROM', with FROM,
                // WHERE and OPTION all null, switches to FROM.
                for (int i = processClauseParameters.TargetClause; i < m_clauses.Length; i++)
                {
                    if (m_clauses[i] != null)
                    {
                        currentClauseMissing = false;
                        break;
                    }
                }

                if (currentClauseMissing)
                {
                    // Pops one entry per open level, which leaves the base entry when the stack is
                    // balanced, then resets depth to zero so the open brackets count as closed.
                    for (int i = processClauseParameters.CurrentLevel; i > 0; i--)
                    {
                        if (processClauseParameters.ExistSelect.Count > 0)
                        {
                            processClauseParameters.ExistSelect.Pop();
                        }
                    }

                    processClauseParameters.CurrentLevel = ProcessClauseParameters.MAIN_LEVEL;
                    processClauseParameters.CurrentClause = processClauseParameters.TargetClause;
                }
            }
        }
    }
}
