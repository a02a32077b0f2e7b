/*
 * Wraps an existing statement, copies its terminals and splits them into a destination clause and
 * a columns clause, each built as a child Statement with its own SQL template. Tokens up to the
 * first INSERT_BULK_ID token are dropped, and then tokens up to the first INTO_ID token. The rest
 * go to the destination until the first open bracket, and everything from that bracket on goes to
 * the columns clause. Each created clause then initializes its own children.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;


namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Provides structure of INSERT BULK columns statement.
    /// </summary>
    internal class InsertBulkStatement : Statement
    {
        #region Constants

        private const int DESTINATION = 1;
        private const int COLUMNS = 2;

        #endregion

        public Statement Columns { get { return m_clauses[COLUMNS]; } }

        public override bool IsStatement { get { return true; } }

        #region Fields

        /// <summary>
        /// Indexed by DESTINATION and COLUMNS. Slot 0 is never filled here, so GetChilds yields
        /// null for it and for any clause that received no tokens.
        /// </summary>
        private readonly Statement[] m_clauses = new Statement[3];

        #endregion

        #region Constructors

        internal InsertBulkStatement(Statement statement)
            : base(statement, initializeChilds: true)
        {
            Terminals.AddRange(statement.Terminals);
        }

        #endregion

        #region Public Methods

        public override IEnumerable<Statement> GetChilds()
        {
            return m_clauses;
        }

        #endregion

        #region Protected and Internal Methods

        protected override void InternalInitializeChilds()
        {
            const int INSERT_BULK_ID = 861;
            const int INTO_ID = 257;
            const int BRACKET_OPEN_ID = 16;

            var terminals = TerminalsHelper.RemoveTerminalsBefore(
                                TerminalsHelper.RemoveTerminalsBefore(Terminals, INSERT_BULK_ID), INTO_ID);

            IEnumerator<TerminalToken> terminalsEnumerator = (terminals).GetEnumerator();
            terminalsEnumerator.Reset();

            int currentClause = DESTINATION;
            while (terminalsEnumerator.MoveNext())
            {
                if (terminalsEnumerator.Current != null)
                {
                    // Only the first open bracket switches clauses, and once in COLUMNS the
                    // remaining tokens, brackets included, stay there. Example: 't ( a , b )'
                    // gives destination [t] and columns [( a , b )].
                    if (terminalsEnumerator.Current.Symbol.Index == BRACKET_OPEN_ID && Columns == null)
                    {
                        currentClause = COLUMNS;
                    }

                    if (m_clauses[currentClause] == null)
                    {
                        // A clause begins at the location of its first token.
                        m_clauses[currentClause] = new Statement(SplitByGoResult, new Location(terminalsEnumerator.Current.Location), GenerateSqlTemplate(currentClause));
                    }

                    m_clauses[currentClause].Terminals.Add(terminalsEnumerator.Current);
                }
            }

            foreach (Statement clause in m_clauses)
            {
                if (clause != null)
                {
                    clause.InitializeChilds();
                }
            }
        }

        private static string GenerateSqlTemplate(int clause)
        {
            const string EMPTY_TEMPLATE = "{0}";
            switch (clause)
            {
                case DESTINATION:
                    return "INSERT BULK {0}";

                case COLUMNS:
                    return "INSERT BULK [*] {0}";

                default:
                    return EMPTY_TEMPLATE;
            }
        }


        #endregion
    }
}
