/*
 * Splits an INSERT BULK statement into a destination part and a column-definition part, each held
 * as its own child Statement with its own SQL template. The constructor copies the source
 * statement's terminals. InternalInitializeChilds narrows those tokens past the keyword prefix and
 * routes every remaining token into one of the clause slots. It then initializes each filled
 * child. GetChilds hands out the slot array directly, so null entries show up among the children.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents Insert Bulk statement.
    /// </summary>
    internal class InsertBulkStatement : Statement
    {
        #region Fields

        /// <summary>
        /// Slot indexes into m_clauses; the destination comes before the column list in the
        /// statement.
        /// </summary>
        private const int COLUMNS = 2;
        private const int DESTINATION = 1;
        /// <summary>
        /// Slots are indexed by DESTINATION and COLUMNS and stay null until a token is routed to
        /// them.
        /// </summary>
        private readonly Statement[] m_clauses = new Statement[3];

        #endregion

        #region C'tor

        internal InsertBulkStatement(Statement statement) : base(statement, isStatement: true)
        {
            // Copies the source statement's tokens into this statement's list;
            // InternalInitializeChilds later splits that list.
            Terminals.AddRange(statement.Terminals);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a column statement.
        /// </summary>
        public Statement Columns
        {
            get { return m_clauses[COLUMNS]; }
        }

        #endregion

        #region Overrides

        public override bool IsStatement { get { return true; } }

        /// <summary>
        /// Returns the slot array itself, null entries included, so callers must skip nulls.
        /// </summary>
        public override IEnumerable<Statement> GetChilds()
        {
            return m_clauses;
        }

        #endregion

        #region Protected methods

        protected override void InternalInitializeChilds()
        {
            // Applies the helper relative to INSERT and then relative to BULK on its result; this
            // narrowed list, not Terminals, feeds the routing loop.
            var terminals = TerminalsHelper.RemoveTerminalsBefore(
                TerminalsHelper.RemoveTerminalsBefore(Terminals, Keywords.INSERT),
                Keywords.BULK);

            // Tokens go to the destination until the first '(' is seen.
            int currentClauseIndex = DESTINATION;

            IEnumerator<TerminalToken> terminalTokensEnumerator = terminals.GetEnumerator();
            terminalTokensEnumerator.Reset();

            while (terminalTokensEnumerator.MoveNext())
            {
                if (terminalTokensEnumerator.Current != null)
                {
                    // The first '(' switches routing to COLUMNS for good. For "INSERT BULK t (a
                    // int) WITH (x)", the token t goes to the destination, and everything from the
                    // first '(' onward, including WITH, goes to the column clause.
                    if (terminalTokensEnumerator.Current.Symbol.Index == Symbols.LParenthesis &&
                        Columns == null)
                    {
                        currentClauseIndex = COLUMNS;
                    }

                    // A clause is created lazily at the location of its first token.
                    if (m_clauses[currentClauseIndex] == null)
                    {
                        m_clauses[currentClauseIndex] = new Statement(SplitByGoResult,
                            new Location(terminalTokensEnumerator.Current.Location),
                            GenerateSqlTemplate(currentClauseIndex));
                    }

                    m_clauses[currentClauseIndex].Terminals.Add(terminalTokensEnumerator.Current);
                }
            }

            foreach (var clause in m_clauses)
            {
                // Slots that never received a token stay null and are skipped.
                clause?.InitializeChilds();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Maps a slot index to its format template; any index other than DESTINATION or COLUMNS
        /// gets the bare "{0}".
        /// </summary>
        private static string GenerateSqlTemplate(int clause)
        {
            switch (clause)
            {
                case DESTINATION:
                    return "INSERT BULK {0}";
                case COLUMNS:
                    return "INSERT BULK [*] {0}";
                default:
                    return "{0}";
            }
        }

        #endregion
    }
}
