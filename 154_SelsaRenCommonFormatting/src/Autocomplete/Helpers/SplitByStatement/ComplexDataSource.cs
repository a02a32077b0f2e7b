/*
 * Splits the tokens of one data-source item into a chain of DataSource children. It starts with a
 * plain DataSource, then adds a JoinDataSource at each top-level JOIN or APPLY and a
 * PivotDataSource or UnpivotDataSource at PIVOT or UNPIVOT. Bracket depth is tracked so that those
 * keywords inside parentheses stay with the current child. When a JOIN or APPLY opens a new child,
 * the join modifiers already collected at the tail of the previous child are moved into the new
 * one. Each child is then initialized, and GetChilds returns them in source order.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Complex data source is a union of more than one single data source
    /// </summary>
    internal class ComplexDataSource : DataSource
    {
        /// <summary>
        /// Gets the childs which are of type AliasDataSource
        /// </summary>
        public List<DataSource> DataSources { get; } = new List<DataSource>();

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="splitByGoResult">Owner</param>
        /// <param name="beginLocation">Location where the statement starts</param>
        internal ComplexDataSource(SplitByGoResult splitByGoResult, SelsaRen.Common.GrammarParser.Location beginLocation)
            : base(splitByGoResult, beginLocation)
        {
            SqlTemplate = "SELECT * FROM {0}";
        }

        /// <summary>
        /// Gets the childs statements childs
        /// </summary>
        /// <returns>the childs</returns>
        public override IEnumerable<Statement> GetChilds()
        {
            List<Statement> statements = new List<Statement>();

            foreach (DataSource dataSource in DataSources)
            {
                statements.Add(dataSource);
            }

            return statements;
        }

        /// <summary>
        /// Overriden method called after the first Terminals are added
        /// </summary>
        protected override void InternalInitializeChilds()
        {
            // Works on a copy, so RemoveRoundBrackets changes only the local list and Terminals
            // keeps every token of this node.
            List<TerminalToken> terminals = new List<TerminalToken>(Terminals);

            TerminalsHelper.RemoveRoundBrackets(terminals);

            IEnumerator<TerminalToken> terminalsEnumerator = terminals.GetEnumerator();

            terminalsEnumerator.Reset();

            // Bracket depth: JOIN, APPLY, PIVOT and UNPIVOT start a new child only at depth zero,
            // so a join inside a derived table or subquery stays in the current child.
            int roundBracketsCounter = 0;
            DataSource dataSourceStatement = null;

            while (terminalsEnumerator.MoveNext())
            {
                if (terminalsEnumerator.Current == null)
                {
                    continue;
                }

                // The first child is a plain DataSource created at the first non-null token, so
                // input with no tokens gives no children.
                if (dataSourceStatement == null)
                {
                    dataSourceStatement = new DataSource(SplitByGoResult, terminalsEnumerator.Current.Location);
                    DataSources.Add(dataSourceStatement);
                }

                switch (terminalsEnumerator.Current.Symbol.Index)
                {
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.LRoundBracket:
                        roundBracketsCounter++;
                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.RRoundBracket:
                        // The counter is held at zero, so a stray ')' cannot push it negative and
                        // stop later top-level joins from being seen.
                        if (roundBracketsCounter > 0)
                        {
                            roundBracketsCounter--;
                        }
                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Join:
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Apply:
                        if (roundBracketsCounter == 0)
                        {
                            // The current JOIN or APPLY token has not been added yet, so the
                            // previous child still ends with modifiers such as LEFT OUTER. Those
                            // tokens are moved to open the new JoinDataSource, whose location is
                            // the first moved token, or the keyword itself when nothing was moved.
                            List<TerminalToken> lastTerminalsToMove = RemoveJoinTokensFromDataSource(dataSourceStatement);

                            if (lastTerminalsToMove.Count > 0)
                            {
                                dataSourceStatement = new JoinDataSource(SplitByGoResult, lastTerminalsToMove[0].Location);
                                dataSourceStatement.Terminals.AddRange(lastTerminalsToMove);
                            }
                            else
                            {
                                dataSourceStatement = new JoinDataSource(SplitByGoResult, terminalsEnumerator.Current.Location);
                            }

                            DataSources.Add(dataSourceStatement);
                        }
                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Pivot:
                        if (roundBracketsCounter == 0)
                        {
                            dataSourceStatement = new PivotDataSource(SplitByGoResult, terminalsEnumerator.Current.Location);
                            DataSources.Add(dataSourceStatement);
                        }
                        break;
                    case (int)SelsaRenMssqlTSqlConstants.Symbols.Unpivot:
                        if (roundBracketsCounter == 0)
                        {
                            dataSourceStatement = new UnpivotDataSource(SplitByGoResult, terminalsEnumerator.Current.Location);
                            DataSources.Add(dataSourceStatement);
                        }
                        break;
                }

                // Added after the switch, so a JOIN, APPLY, PIVOT or UNPIVOT keyword follows any
                // moved modifiers in the child it starts.
                dataSourceStatement.Terminals.Add(terminalsEnumerator.Current);
            }

            foreach (DataSource dataSources in DataSources)
            {
                dataSources?.InitializeChilds();
            }
        }

        /// <summary>
        /// Walks back from the last token of the source over an optional CROSS (or APPLY).
        /// Otherwise it walks back over a join hint, then OUTER, then a join type, the reverse of
        /// the order they are written, and returns the tokens after the stop point in their
        /// original order.
        /// </summary>
        private static List<TerminalToken> RemoveJoinTokensFromDataSource(DataSource source)
        {
            List<TerminalToken> removedTerminals = new List<TerminalToken>();

            if (source.Terminals.Count == 0)
            {
                return removedTerminals;
            }

            // Example: tokens [t, a, LEFT, OUTER, HASH] give count 4; HASH, OUTER and LEFT each
            // step it back, leaving 1, so the last three tokens are moved.
            int count = source.Terminals.Count - 1;

            if ((int)source.Terminals[count].Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Apply || (int)source.Terminals[count].Symbol.Index == (int)SelsaRenMssqlTSqlConstants.Symbols.Cross)
            {
                count--;
            }
            else if (count >= 0)
            {
                int[] operationTokens = new int[] { (int)SelsaRenMssqlTSqlConstants.Symbols.Inner, (int)SelsaRenMssqlTSqlConstants.Symbols.Left, (int)SelsaRenMssqlTSqlConstants.Symbols.Right, (int)SelsaRenMssqlTSqlConstants.Symbols.Full };
                int[] tokenTokens = new int[] { (int)SelsaRenMssqlTSqlConstants.Symbols.Outer };
                int[] tokens = new int[] { (int)SelsaRenMssqlTSqlConstants.Symbols.Loop, (int)SelsaRenMssqlTSqlConstants.Symbols.Hash, (int)SelsaRenMssqlTSqlConstants.Symbols.Merge, (int)SelsaRenMssqlTSqlConstants.Symbols.Remote };

                if (count >= 0 && System.Array.IndexOf(tokens, source.Terminals[count].Symbol.Index) >= 0)
                {
                    count--;
                }

                if (count >= 0 && System.Array.IndexOf(tokenTokens, source.Terminals[count].Symbol.Index) >= 0)
                {
                    count--;
                }

                if (count >= 0 && System.Array.IndexOf(operationTokens, source.Terminals[count].Symbol.Index) >= 0)
                {
                    count--;
                }
            }

            // RemoveAt shifts the rest left and i-- cancels the loop's i++, so each pass takes the
            // element at count + 1 until the list ends there.
            for (int i = count + 1; i < source.Terminals.Count; i++)
            {
                removedTerminals.Add(source.Terminals[i]);
                source.Terminals.RemoveAt(i);
                i--;
            }

            return removedTerminals;
        }
    }
}
