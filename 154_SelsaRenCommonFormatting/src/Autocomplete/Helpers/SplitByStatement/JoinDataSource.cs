/*
 * Splits one join step of a FROM clause into the join operator, the joined data source and the ON
 * condition. A single pass moves a list pointer forward as top-level keywords appear. Tokens go to
 * JoinOperator until the first top-level JOIN or APPLY, then to the joined data source until the
 * first top-level ON, and then to the condition. The joined tokens become a DataSource child that
 * is initialized right away. The condition tokens become a plain Statement with a fixed template,
 * and GetChilds returns those two, either of which may be null.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents Join datasource.
    /// </summary>
    internal class JoinDataSource : DataSource
    {
        #region Properties

        /// <summary>
        /// Gets a join condition.
        /// </summary>
        private Statement conditionClause;

        #endregion

        #region Fields

        /// <summary>
        /// Gets the join condition terminals.
        /// </summary>
        private readonly List<TerminalToken> conditionTerminals = new List<TerminalToken>();

        /// <summary>
        /// Gets the joined datasource
        /// </summary>
        private readonly List<TerminalToken> joinedDatasourceTerminals = new List<TerminalToken>();

        /// <summary>
        /// Gets join operator.
        /// </summary>
        public List<TerminalToken> JoinOperator { get; } = new List<TerminalToken>();

        #endregion

        #region C'tor

        /// <summary>
        /// Every join piece uses the same FROM-clause template regardless of the begin location.
        /// </summary>
        internal JoinDataSource(SplitByGoResult splitByGoResult, SyntaxHighlighting.Location beginLocation)
            : base(splitByGoResult, beginLocation)
        {
            SqlTemplate = "SELECT * FROM a {0}";
        }

        /// <summary>
        /// Converts a grammar Location into the SyntaxHighlighting location and reuses the other
        /// constructor.
        /// </summary>
        internal JoinDataSource(SplitByGoResult splitByGoResult, Location beginLocation)
            : this(splitByGoResult, new SyntaxHighlighting.Location(beginLocation))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a joined datasource.
        /// </summary>
        public DataSource JoinedDatasource { get; private set; }

        #endregion

        #region Overrides

        /// <summary>
        /// Builds a new two-element array on each call; an entry is null when that part had no
        /// tokens.
        /// </summary>
        public override IEnumerable<Statement> GetChilds()
        {
            return new Statement[] { JoinedDatasource, conditionClause };
        }

        protected override void InternalInitializeChilds()
        {
            IEnumerator<TerminalToken> terminalTokensEnumerator = Terminals.GetEnumerator();
            terminalTokensEnumerator.Reset();
            var countOpenBrackets = 0;

            // Tokens before the keyword, such as LEFT OUTER, accumulate in JoinOperator.
            var currentList = JoinOperator;
            while (terminalTokensEnumerator.MoveNext())
            {
                if (terminalTokensEnumerator.Current != null)
                {
                    var symbolIndex = terminalTokensEnumerator.Current.Symbol.Index;
                    switch (symbolIndex)
                    {
                        case Symbols.LParenthesis:
                            countOpenBrackets++;
                            break;
                        case Symbols.RParenthesis:
                            // Depth never drops below zero, so a stray ')' cannot make later
                            // top-level keywords look nested.
                            if (countOpenBrackets > 0)
                            {
                                countOpenBrackets--;
                            }
                            break;
                        case Keywords.JOIN:
                        case Keywords.APPLY:
                            // Only the first top-level JOIN or APPLY is treated specially. For
                            // "INNER JOIN t ON a.x = t.x", JoinOperator gets [INNER, JOIN], the
                            // joined source gets [t], and the condition gets [ON, a, ., x, =, t,
                            // ., x]. A later top-level JOIN falls through and is appended to
                            // whichever list is current.
                            if (countOpenBrackets == 0
                                && joinedDatasourceTerminals.Count == 0)
                            {
                                JoinOperator.Add(terminalTokensEnumerator.Current);
                                currentList = joinedDatasourceTerminals;
                                // The continue keeps the JOIN or APPLY keyword out of the joined
                                // data source tokens.
                                continue;
                            }
                            break;
                        case Keywords.ON:
                            if (countOpenBrackets == 0
                                && conditionTerminals.Count == 0)
                            {
                                // There is no continue here, so the ON keyword itself opens the
                                // condition list.
                                currentList = conditionTerminals;
                            }
                            break;
                    }
                    currentList?.Add(terminalTokensEnumerator.Current);
                }
            }

            // The joined data source is located at its first token and recursively split by
            // DataSource.
            if (joinedDatasourceTerminals.Count > 0)
            {
                JoinedDatasource = new DataSource(SplitByGoResult, joinedDatasourceTerminals[0].Location);
                JoinedDatasource.Terminals.AddRange(joinedDatasourceTerminals);
                JoinedDatasource.InitializeChilds();
            }

            if (conditionTerminals.Count > 0)
            {
                // The condition statement is not given a location, and its tokens, ON included,
                // are not split further here.
                conditionClause = new Statement(SplitByGoResult, "SELECT * FROM a JOIN b {0}");
                conditionClause.Terminals.AddRange(conditionTerminals);
            }
        }

        #endregion
    }
}
