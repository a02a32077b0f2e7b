namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    using SelsaRen.Common.Formatting.SyntaxHighlighting;
    using SelsaRen.Common.GrammarParser;
    using SelsaRen.Common.GrammarParser.Tokens;
    using System.Collections.Generic;
    using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

    /// <summary>
    /// GO analysis container
    /// </summary>
    internal class SplitByGoResult
    {
        /// <summary>
        /// Receives every terminal passed to AddTerminal, including whitespace, comments and empty
        /// lines, in arrival order.
        /// </summary>
        private readonly List<TerminalToken> m_currentGoBlockAllTerminals = new List<TerminalToken>();

        private readonly List<TerminalToken> m_terminalTokensWithoutGarbage = new List<TerminalToken>();

        /// <summary>
        /// Symbol indexes set in this bit set are treated as garbage and kept out of
        /// CurrentGoBlockTerminals; the numbers must match the grammar's symbol table.
        /// </summary>
        private readonly BitSet m_garbageTerminalFilter = new BitSet(new int[] { 2, 4, 5 });

        private readonly List<Statement> m_statements = new List<Statement>();
        /// <summary>
        /// List of statements to be executed
        /// </summary>
        public List<Statement> Statements => m_statements;

        private readonly List<Location> m_goPositions = new List<Location>();
        /// <summary>
        /// Location of each GO statement
        /// </summary>
        public List<Location> GoPositions => m_goPositions;

        /// <summary>
        /// All terminals of the current GO block to be executed
        /// Contains space, comments and empty lines
        /// </summary>
        public List<TerminalToken> CurrentGoBlockAllTerminals => m_currentGoBlockAllTerminals;

        /// <summary>
        /// Current GO block terminals
        /// </summary>
        public List<TerminalToken> CurrentGoBlockTerminals => m_terminalTokensWithoutGarbage;

        private TerminalToken m_currentTerminal;
        /// <summary>
        /// Current terminal
        /// </summary>
        public TerminalToken CurrentTerminal { get => m_currentTerminal; set => m_currentTerminal = value; }
        
        private Location m_actualLocation;
        /// <summary>
        /// Current to be executed statement location
        /// </summary>
        public Location ActualLocation { get => m_actualLocation; set => m_actualLocation = value; }

        private Location m_endGoBlock;
        /// <summary>
        /// The end position of the current GO statement
        /// </summary>
        public Location EndGoBlock { get => m_endGoBlock; set => m_endGoBlock = value; }

        /// <summary>
        /// Add a terminal to the list
        /// </summary>
        /// <param name="terminalToken">Terminal to add</param>
        public void AddTerminal(TerminalToken terminalToken)
        {
            m_currentGoBlockAllTerminals.Add(terminalToken);

            // A terminal always goes into the full list and only goes into the filtered list when
            // its symbol index is not in the garbage filter.
            if (!m_garbageTerminalFilter.GetBit(terminalToken.Symbol.Index))
            {
                CurrentGoBlockTerminals.Add(terminalToken);
            }
        }

        /// <summary>
        /// Reset terminal list
        /// </summary>
        public void ClearTerminals()
        {
            // Both lists are cleared together so the filtered list never keeps terminals from an
            // earlier block.
            m_currentGoBlockAllTerminals.Clear();
            CurrentGoBlockTerminals.Clear();
        }

        /// <summary>
        /// Assigns each terminal to the statement whose begin position it has reached. Statements
        /// and terminals must both be in ascending position order. With no statements nothing is
        /// assigned, and terminals before the second statement go to the first.
        /// </summary>
        internal static void ProcessStatements(List<Statement> statements, List<TerminalToken> terminals)
        {
            if (statements.Count > 0)
            {
                if (statements.Count == 1)
                {
                    statements[0].Terminals.AddRange(terminals);
                }
                else
                {
                    int index = 1;
                    Statement currentStatement = statements[0];
                    Statement nextStatement = statements[1];

                    foreach (TerminalToken terminalToken in terminals)
                    {
                        // Advances past every statement whose begin the terminal has reached.
                        // For example, with statements at 0, 10 and 12 and a terminal at 15,
                        // that terminal goes to the statement at 12.
                        while (nextStatement != null && terminalToken.Location.Position >= nextStatement.BeginLocation.Position)
                        {
                            index++;
                            currentStatement = nextStatement;
                            // After the last statement the next statement is null, so every
                            // remaining terminal goes to the last statement.
                            nextStatement = index < statements.Count ? statements[index] : null;
                        }
                        currentStatement.Terminals.Add(terminalToken);
                    }
                }
            }
        }

        /// <summary>
        /// Records a statement when the parser reports one. An empty or missing root falls back to
        /// the parser's current location. A null root marks an error statement.
        /// </summary>
        internal void StatementActionHandler(ParserState action, SelsaRen.Common.GrammarParser.Location location, NonterminalToken statementRoot, string errorStatement)
        {
            var statementBeginLocation = (statementRoot == null || statementRoot.Empty) ?
                new Location(location) : new Location(statementRoot.Location);

            var statement = new Statement(this, statementBeginLocation, "{0}")
            {
                IsErrorStatement = null == statementRoot
            };
            Statements.Add(statement);
        }

        internal void ProcessStatements()
        {
            // Should run after the block's statements are recorded, because terminals are assigned
            // only to the statements already in the list.
            ProcessStatements(Statements, CurrentGoBlockTerminals);
        }
    }
}
