/*
 * Splits a SELECT list into an optional TOP clause and per-column statements.
 * InternalInitializeChilds narrows the tokens past SELECT, and IntializeTopClause drops leading
 * comment, CAST and CONCAT tokens and moves the TOP part into m_topClause. The same list is then
 * split into columns with two different comma-splitting helpers. When both helpers produce equal
 * lists, the second is cleared. GetChilds exposes the top clause and Columns1, but not Columns2.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Represents select list clause.
    /// </summary>
    internal class SelectListClause : Statement
    {
        #region Fields

        /// <summary>
        /// Gets first statements of columns.
        /// </summary>
        public List<Statement> Columns1 { get; } = new List<Statement>();

        /// <summary>
        /// Gets second statements of columns.
        /// </summary>
        public List<Statement> Columns2 { get; } = new List<Statement>();

        /// <summary>
        /// Represents a top clause.
        /// </summary>
        private readonly Statement m_topClause;

        #endregion

        #region C'tor

        internal SelectListClause(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation, "SELECT {0}")
        {
            // The top clause exists from construction on, so it is a child even when the list has
            // no TOP.
            m_topClause = new TopClause(splitByGoResult, "SELECT {0}");
        }

        #endregion

        #region Overrides

        public override bool IsStatement { get { return false; } }

        public override IEnumerable<Statement> GetChilds()
        {
            // Columns2 is not part of the children.
            var childs = new List<Statement> { m_topClause };
            childs.AddRange(Columns1);
            return childs;
        }

        protected override void InternalInitializeChilds()
        {
            var terminals = TerminalsHelper.RemoveTerminalsBefore(Terminals, Keywords.SELECT);
            // Mutates the narrowed list, so the column splits below see only the tokens after the
            // TOP clause.
            IntializeTopClause(terminals);

            m_topClause?.InitializeChilds();

            // Each non-empty group becomes a column statement located at its first token, and
            // empty groups are skipped.
            foreach (var oneColumnTokens in TerminalsHelper.SplitByComma1(terminals))
            {
                if (oneColumnTokens.Count > 0)
                {
                    var column = new Statement(SplitByGoResult, oneColumnTokens[0].Location, "SELECT {0}");
                    column.Terminals.AddRange(oneColumnTokens);
                    Columns1.Add(column);
                }
            }

            foreach (var oneColumnTokens in TerminalsHelper.SplitByComma2(terminals))
            {
                if (oneColumnTokens.Count > 0)
                {
                    var column = new Statement(SplitByGoResult, oneColumnTokens[0].Location, "SELECT {0}");
                    column.Terminals.AddRange(oneColumnTokens);
                    Columns2.Add(column);
                }
            }

            // After this, Columns2 is non-empty only when the two splitting helpers disagreed.
            if (TerminalsHelper.ListsAreEquals(Columns1, Columns2))
            {
                Columns2.Clear();
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Works in place on the caller's list: it removes leading tokens and then moves the TOP
        /// tokens into m_topClause.
        /// </summary>
        internal void IntializeTopClause(List<TerminalToken> withOutSelect)
        {
            // Removes the run of leading comment, CAST and CONCAT tokens before the first other
            // token. For example, [comment, TOP, 5, a] becomes [TOP, 5, a]. If every token is of
            // those kinds, nothing is removed.
            for (var i = 0; i < withOutSelect.Count; i++)
            {
                if (withOutSelect[i] is CommentToken
                    || withOutSelect[i].Symbol.Index == Symbols.Cast
                    || withOutSelect[i].Symbol.Index == Keywords.CONCAT)
                {
                    continue;
                }

                withOutSelect.RemoveRange(0, i);
                break;
            }

            // Fill in the top clause
            if (withOutSelect.Count > 0 &&
                withOutSelect[0].Symbol.Index == Keywords.TOP)
            {
                // existSemicolon is set by the first top-level ordinary token after TOP.
                // existColumn ends the scan, with i left on the last token of the TOP part.
                var countOpenBrackets = 0;
                var existColumn = false;
                var existSemicolon = false;

                // The scan starts after TOP. For "TOP 5 a", the token 5 sets existSemicolon, and a
                // sets existColumn and steps i back to 1, so TOP and 5 form the clause.
                var i = 1;
                for (; i < withOutSelect.Count; i++)
                {
                    switch (withOutSelect[i].Symbol.Index)
                    {
                        case Symbols.LParenthesis:
                            // A '(' after the count starts the first column, so i steps back onto
                            // the count.
                            if (existSemicolon)
                            {
                                existColumn = true;
                                i--;
                            }
                            countOpenBrackets++;
                            break;
                        case Symbols.RParenthesis:
                            if (existSemicolon)
                            {
                                existColumn = true;
                                i--;
                            }
                            countOpenBrackets--;
                            // For "TOP (10) a", the scan stops on ')' when the helper reports it
                            // as the last closing bracket, so the clause covers TOP, (, 10 and ).
                            if (StatementsHelper.IsLastCloseBracketToken(countOpenBrackets, withOutSelect, i))
                            {
                                existColumn = true;
                            }
                            break;
                        case Keywords.PERCENT:
                            // PERCENT without a following TIES ends the clause at PERCENT.
                            if (!StatementsHelper.HasNextTiesToken(withOutSelect, i))
                            {
                                existColumn = true;
                            }
                            break;
                        case Keywords.TIES:
                            existColumn = true;
                            break;
                        case Keywords.TOP:
                            break;
                        default:
                            if (countOpenBrackets == 0)
                            {
                                if (existSemicolon)
                                {
                                    existColumn = true;
                                    i--;
                                }
                                existSemicolon = true;
                            }
                            break;
                    }

                    if (existColumn)
                    {
                        break;
                    }
                }

                // Token sequences that may close a TOP clause; i is replaced by whatever index the
                // helper returns for them.
                var endTopClauseFlags = new[]
                {
                    new [] { Keywords.PERCENT },
                    new[] { Keywords.PERCENT, Keywords.WITH, Keywords.TIES },
                    new [] { Keywords.WITH, Keywords.TIES },
                };

                i = TerminalsHelper.ProcessAllowedTokens(withOutSelect, i, endTopClauseFlags);

                // Moves tokens 0 through i from the front into the top clause, i + 1 tokens in
                // all, or fewer if the list runs out; a negative i moves none.
                while (i >= 0 && withOutSelect.Count > 0)
                {
                    m_topClause.Terminals.Add(withOutSelect[0]);
                    withOutSelect.RemoveAt(0);
                    i--;
                }
            }
        }

        #endregion
    }
}
