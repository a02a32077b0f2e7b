/*
 * Splits a common table expression's tokens into its name, an optional parenthesized column list
 * and its SELECT query by tracking parenthesis depth. It then strips brackets from the parts and
 * lets the query split its own children. A bracketed copy of the query is kept from before the
 * brackets are removed.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    internal class CommonTableExpression : Statement
    {
        private const int SYMBOL_LEFT_PAREN = 16;
        private const int SYMBOL_RIGHT_PAREN = 17;
        private const int SYMBOL_SELECT = 156;

        internal CommonTableExpression(SplitByGoResult splitByGoResult, Location beginLocation)
            : base(splitByGoResult, beginLocation, "WITH {0}")
        {
        }

        public Statement Alias
        {
            get; private set;
        }

        public Statement Columns
        {
            get; private set;
        }

        /// <summary>
        /// Parenthesis depth after the last token processed, which is zero once every bracket is
        /// closed.
        /// </summary>
        public int CurrentLevel
        {
            get; private set;
        }

        public override bool IsStatement
        {
            get { return false; }
        }
        
        public SelectStatement SelectStatement
        {
            get;
            private set;
        }

        /// <summary>
        /// Copy of the query made while its terminals still hold their round brackets.
        /// </summary>
        public SelectStatement SelectStatementWitBrackets
        {
            get; private set;
        }

        /// <summary>
        /// Gets all child statements.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.IEnumerable<Statement> GetChilds()
        {
            // Always three entries, in the order Alias, Columns, SelectStatement, and any of them
            // may be null when that part was not found.
            return new Statement[] {
                Alias, 
                Columns, 
                SelectStatement 
            };
        }

        protected override void InternalInitializeChilds()
        {
            IEnumerator<TerminalToken> terminals = Terminals.GetEnumerator();
            terminals.Reset();

            int currentLevel = 0;
            Statement currentStatement = null;

            while (terminals.MoveNext())
            {
                if (terminals.Current != null)
                {
                    // The first non-null token opens the Alias part, so every later token has a
                    // statement to go to until another part takes over.
                    if (currentStatement == null)
                    {
                        Alias = new Statement(this.SplitByGoResult, terminals.Current.Location, string.Empty);
                        currentStatement = Alias;
                    }
                    switch (terminals.Current.Symbol.Index)
                    {    
                        case SYMBOL_LEFT_PAREN:
                            currentLevel++;
                            CurrentLevel = currentLevel;
                            // A parenthesis that opens depth 1 before any SELECT starts Columns,
                            // and the parenthesis itself is kept there so RemoveRoundBrackets can
                            // strip it later.
                            if (currentLevel == 1 && SelectStatement == null)
                            {
                                Columns = new Statement(this.SplitByGoResult, terminals.Current.Location, "{0}");
                                currentStatement = Columns;
                            }

                            break;
                        case SYMBOL_RIGHT_PAREN:
                            // Depth never drops below zero, so an unmatched closing parenthesis
                            // leaves it at zero.
                            if (currentLevel > 0)
                            {
                                currentLevel--;
                                CurrentLevel = currentLevel;
                            }

                            if (currentLevel == 0)
                            {
                                CurrentLevel = 0;
                            }

                           
                            break;
                        case SYMBOL_SELECT:
                            // Only a SELECT at depth zero starts the query, and continue skips
                            // storing the keyword. A SELECT inside brackets stays with the current
                            // part.
                            if (currentLevel == 0)
                            {
                                SelectStatement = new SelectStatement(this.SplitByGoResult, terminals.Current.Location);
                                currentStatement = SelectStatement;
                                continue;
                            }
                            break;
                    }

                    currentStatement.Terminals.Add(terminals.Current);
                }
            }

            if (Columns != null)
            {
                TerminalsHelper.RemoveRoundBrackets(Columns.Terminals);
            }

            if (SelectStatement != null)
            {
                // The bracketed copy must be taken before the removal calls change
                // SelectStatement's terminals. InitializeChilds runs last so that the query splits
                // the stripped tokens.
                SelectStatementWitBrackets = new SelectStatement(SelectStatement);
                TerminalsHelper.RemoveRoundBrackets(SelectStatement.Terminals);
                TerminalsHelper.RemoveRoundBracket(SelectStatement.Terminals);
                SelectStatement.InitializeChilds();
            }
        }
    }
}
