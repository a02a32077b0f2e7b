using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
	internal class SplitByGoResult
	{
		/// <summary>
		/// Terminals with these symbol indexes go to the full list only and never reach the
		/// statement terminals.
		/// </summary>
		private readonly BitSet m_garbageTerminalFilter = new BitSet(new[] { 2, 5, 4 });

		/// The position of the end of the current statement which will be extended with GO
		public Location ActualLocation { get; set; }

		/// <summary>
		/// Holds every terminal of the block, including those the filter removes.
		/// </summary>
		public List<TerminalToken> CurrentGoBlockAllTerminals { get; } = new List<TerminalToken>();

		/// The current statement (block) recording terminals.
		public List<TerminalToken> CurrentGoBlockTerminals { get; } = new List<TerminalToken>();

		/// The last terminal analized.
		public TerminalToken CurrentTerminal { get; set; }

		/// The position of the last go in the script
		public Location EndGoBlock { get; set; }

		/// The position of every GO statement in this script.
		public List<Location> GoPositions { get; } = new List<Location>();

		public List<Statement> Statements { get; } = new List<Statement>();

		public void AddTerminal(TerminalToken terminalToken)
		{
			CurrentGoBlockAllTerminals.Add(terminalToken);
			if (!m_garbageTerminalFilter.GetBit(terminalToken.Symbol.Index))
				CurrentGoBlockTerminals.Add(terminalToken);
		}

		public void ClearTerminals()
		{
			CurrentGoBlockAllTerminals.Clear();
			CurrentGoBlockTerminals.Clear();
		}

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
					// Terminals are assumed to be in position order and statements in begin order;
					// each terminal goes to the last statement that began at or before it.
					var currentStatementIndex = 1;
					var currentStatement = statements[0];
					var nextStatement = statements[1];
					foreach (var terminal in terminals)
					{
						// Advances past every statement that began at or before this terminal,
						// so a statement with no terminals of its own is stepped over.
						while (nextStatement != null && terminal.Location.Position >= nextStatement.BeginLocation.Position)
						{
							++currentStatementIndex;
							currentStatement = nextStatement;
							nextStatement = currentStatementIndex < statements.Count ? statements[currentStatementIndex] : null;
						}

						currentStatement.Terminals.Add(terminal);
					}
				}
			}
		}

		internal void ProcessStatements()
		{
			ProcessStatements(Statements, CurrentGoBlockTerminals);
		}

		internal void StatementActionHandler(ParserState action, GrammarParser.Location location, NonterminalToken statementRoot, string errorStatement)
		{
			// An empty or missing root has no span, so the parser location is used instead.
			Location loc = (statementRoot == null) || statementRoot.Empty ? new Location(location) : new Location(statementRoot.Location);
			var statement = new Statement(this, loc, "{0}")
			{
				IsErrorStatement = statementRoot == null
			};
			Statements.Add(statement);
		}
	}
}
