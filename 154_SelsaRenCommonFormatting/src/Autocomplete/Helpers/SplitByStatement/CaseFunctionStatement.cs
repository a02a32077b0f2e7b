/*
 * Splits the tokens of a CASE expression into one child per WHEN or THEN clause. A depth counter
 * keeps any WHEN or THEN inside a nested CASE or BEGIN…END in the enclosing clause.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class CaseFunctionStatement : Statement
    {
        #region Constructors

        internal CaseFunctionStatement(Statement statement)
            : base(statement, true)
        {
        }

        #endregion

        #region Fields

        private const int SYMBOL_BEGIN = 234;
        private const int SYMBOL_CASE = 265;
        private const int SYMBOL_END = 677;
        private const int SYMBOL_THEN = 1485;
        private const int SYMBOL_WHEN = 1589;

        private readonly List<Statement> m_statements = new List<Statement>();

        #endregion

        #region Properties

        /// <summary>
        /// Reported as a statement, unlike AliasDataSource and CommonTableExpression.
        /// </summary>
        public override bool IsStatement
        {
            get { return true; }
        }

        #endregion

        #region Public Functions

        public override System.Collections.Generic.IEnumerable<Statement> GetChilds()
        {
            return m_statements;
        }

        #endregion

        #region Protected Functions

        protected override void InternalInitializeChilds()
        {
            // Raised by CASE and by a BEGIN that BeginEndStatement counts as a block start, and
            // lowered by END but never below zero.
            int countBeginEnd = 0;
            Statement currentStatement = null;
            int i = 0;

            while (i < Terminals.Count)
            {
                switch (Terminals[i].Symbol.Index)
                {
                    case SYMBOL_CASE:
                        countBeginEnd++;
                        break;
                    case SYMBOL_WHEN:
                    case SYMBOL_THEN:
                        // A new child starts only at depth zero, and the WHEN or THEN keyword
                        // itself is skipped. Example: WHEN a THEN b WHEN c THEN d ELSE e gives
                        // four children holding a, b, c and d ELSE e.
                        if (countBeginEnd == 0)
                        {
                            currentStatement = new Statement(this.SplitByGoResult, new Location(), "{0}");
                            m_statements.Add(currentStatement);
                            i++;
                            continue;
                        }
                        break;
                    case SYMBOL_BEGIN:
                        if (BeginEndStatement.IsBeginOfBeginStatement(Terminals, i) > 0)
                        {
                            countBeginEnd++;
                        }
                        break;
                    case SYMBOL_END:
                        if (countBeginEnd > 0)
                        {
                            countBeginEnd--;
                        }
                        break;
                }

                // Tokens before the first depth-zero WHEN or THEN belong to no child and are
                // dropped.
                if (currentStatement != null)
                {
                    currentStatement.Terminals.Add(Terminals[i]);
                }
                i++;
            }
        }

        #endregion
    }
}
