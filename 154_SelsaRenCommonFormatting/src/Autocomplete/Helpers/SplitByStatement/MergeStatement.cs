/*
 * Splits a MERGE statement into up to seven clauses in statement order. After narrowing the tokens
 * past MERGE and building the TOP clause with a helper, it walks the remaining tokens while
 * tracking bracket depth. Top-level USING, ON, WHEN, OUTPUT and OPTION each switch the clause
 * receiving tokens, and tokens before the first switch go to Into. The Into and Using slots get
 * IntoClause and UsingClause, which split themselves further; the other slots are plain
 * Statements. Each clause's template holds a minimal MERGE prefix in front of its placeholder, and
 * every filled child is initialized at the end.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents Merge statement.
    /// </summary>
    internal class MergeStatement : Statement
    {
        /// <summary>
        /// Represents the enumeration of subclauses types.
        /// </summary>
        private enum ClauseType
        {
            /// <summary>
            /// Members are declared in statement order and double as array indexes and template
            /// keys, so reordering them changes which slot each clause uses.
            /// </summary>
            Top,
            Into,
            Using,
            On,
            When,
            Output,
            Option,
        }

        #region Fields

        /// <summary>
        /// Gets subclauses.
        /// </summary>
        private readonly Statement[] clauses = new Statement[Enum.GetValues(typeof(ClauseType)).Length];

        #endregion

        #region C'tor

        public MergeStatement(Statement statement) : base(statement, isStatement: true) { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets target clause.
        /// </summary>
        public IntoClause IntoClause
        {
            // The as cast yields null while the slot is empty.
            get { return clauses[(int)ClauseType.Into] as IntoClause; }
        }

        public override bool IsStatement { get { return true; } }

        /// <summary>
        /// Gets source clause.
        /// </summary>
        public UsingClause UsingClause
        {
            get { return clauses[(int)ClauseType.Using] as UsingClause; }
        }

        /// <summary>
        /// Gets operations clause.
        /// </summary>
        public Statement WhenClause
        {
            get { return clauses[(int)ClauseType.When]; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns the slot array itself, null entries included.
        /// </summary>
        public override IEnumerable<Statement> GetChilds()
        {
            return clauses;
        }

        protected override void InternalInitializeChilds()
        {
            var terminals = TerminalsHelper.RemoveTerminalsBefore(Terminals, Keywords.MERGE);
            // The TOP helper receives the same narrowed list that the loop below walks.
            clauses[(int)ClauseType.Top] = StatementsHelper.InitializeTopClause(SplitByGoResult, terminals,
                GenerateSqlTemplateByClauseType(ClauseType.Top));

            var countOpenBrackets = 0;
            // Tokens land in Into until the first top-level switching keyword.
            var clauseType = ClauseType.Into;
            foreach (var token in terminals)
            {
                if (token != null)
                {
                    var symbolIndex = token.Symbol.Index;
                    switch (symbolIndex)
                    {
                        case Symbols.LParenthesis:
                            countOpenBrackets++;
                            break;
                        case Symbols.RParenthesis:
                            countOpenBrackets--;
                            break;
                        // Keywords switch clauses only at depth 0. In "USING (SELECT * FROM s JOIN
                        // u ON s.k = u.k) src ON ...", the bracketed ON stays in Using and the
                        // outer ON opens the On clause.
                        case Keywords.USING:
                            if (countOpenBrackets == 0)
                            {
                                clauseType = ClauseType.Using;
                            }
                            break;
                        case Keywords.ON:
                            if (countOpenBrackets == 0)
                            {
                                clauseType = ClauseType.On;
                            }
                            break;
                        // Every top-level WHEN selects the same slot, so all WHEN MATCHED and WHEN
                        // NOT MATCHED branches accumulate in one When clause.
                        case Keywords.WHEN:
                            if (countOpenBrackets == 0)
                            {
                                clauseType = ClauseType.When;
                            }
                            break;
                        case Keywords.OUTPUT:
                            if (countOpenBrackets == 0)
                            {
                                clauseType = ClauseType.Output;
                            }
                            break;
                        case Keywords.OPTION:
                            if (countOpenBrackets == 0)
                            {
                                clauseType = ClauseType.Option;
                            }
                            break;
                    }

                    // A clause is created lazily at the location of the first token routed to it.
                    if (clauses[(int)clauseType] == null)
                    {
                        switch (clauseType)
                        {
                            case ClauseType.Into:
                                clauses[(int)ClauseType.Into] = new IntoClause(SplitByGoResult,
                                    new Location(token.Location),
                                    GenerateSqlTemplateByClauseType(ClauseType.Into));
                                break;
                            case ClauseType.Using:
                                clauses[(int)ClauseType.Using] = new UsingClause(SplitByGoResult,
                                    new Location(token.Location),
                                    GenerateSqlTemplateByClauseType(ClauseType.Using));
                                break;
                            default:
                                clauses[(int)clauseType] = new Statement(SplitByGoResult,
                                    new Location(token.Location),
                                    GenerateSqlTemplateByClauseType(clauseType));
                                break;
                        }
                    }

                    // The switching keyword is appended after the switch, so it belongs to the
                    // clause it opens.
                    clauses[(int)clauseType].Terminals.Add(token);
                }
            }

            foreach (var clause in clauses)
            {
                clause?.InitializeChilds();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Each template puts placeholder names "a" in front of the clause text to stand in for the
        /// clauses that precede it. For example, a When clause is formatted into "MERGE a USING a
        /// ON a = a {0}".
        /// </summary>
        private static string GenerateSqlTemplateByClauseType(ClauseType clauseType)
        {
            switch (clauseType)
            {
                case ClauseType.Top:
                case ClauseType.Into:
                    return "MERGE {0}";
                case ClauseType.Using:
                    return "MERGE a {0}";
                case ClauseType.On:
                    return "MERGE a USING a {0}";
                case ClauseType.When:
                    return "MERGE a USING a ON a = a {0}";
                case ClauseType.Output:
                case ClauseType.Option:
                    return "MERGE a USING a ON a = a WHEN MATCHED THEN DELETE {0}";
                default:
                    return "{0}";
            }
        }

        #endregion
    }
}
