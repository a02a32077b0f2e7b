using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement
{
    /// <summary>
    /// Splits a script at its GO separators and keeps the terminals of the block under the cursor
    /// </summary>
    internal static class SplitByStatementHelper
    {
        private static readonly string[] s_statementBeginKeywords =
        {
            "ALTER", "BACKUP", "BEGIN", "BREAK", "BULK", "CHECKPOINT", "CLOSE", "COMMIT", "CONTINUE", "CREATE",
            "DBCC", "DEALLOCATE", "DECLARE", "DELETE", "DENY", "DISABLE", "DROP", "ENABLE", "END", "EXEC",
            "EXECUTE", "FETCH", "GOTO", "GRANT", "IF", "INSERT", "KILL", "MERGE", "OPEN", "PRINT", "RAISERROR",
            "READTEXT", "RECONFIGURE", "RESTORE", "RETURN", "REVERT", "REVOKE", "ROLLBACK", "SAVE", "SELECT",
            "SET", "SETUSER", "SHUTDOWN", "THROW", "TRUNCATE", "UPDATE", "UPDATETEXT", "USE", "WAITFOR",
            "WHILE", "WITH", "WRITETEXT"
        };

        private static BitSet s_statementBegin;

        /// <summary>
        /// Keywords that start a statement
        /// </summary>
        internal static BitSet StatementBegin
        {
            get
            {
                if (s_statementBegin == null)
                {
                    var keywords = new HashSet<string>(s_statementBeginKeywords, StringComparer.OrdinalIgnoreCase);
                    var indexes = new List<int>();
                    foreach (Symbol symbol in GrammarLoader.Grammar.GetSymbolTable())
                    {
                        if (symbol != null && keywords.Contains(symbol.Name))
                        {
                            indexes.Add(symbol.Index);
                        }
                    }
                    s_statementBegin = new BitSet(indexes);
                }
                return s_statementBegin;
            }
        }

        /// <summary>
        /// Terminals of the GO block that holds the cursor; token locations are moved by baseLocation
        /// </summary>
        internal static SplitByGoResult GetTerminalTokensForGoBlock(string text, Location location, Location baseLocation)
        {
            var result = new SplitByGoResult { ActualLocation = location };
            var grammarBase = baseLocation == null
                ? new GrammarParser.Location()
                : new GrammarParser.Location(baseLocation.Position, baseLocation.Line, baseLocation.Column);

            using (var enumerator = new TerminalEnumerator(text ?? string.Empty, grammarBase))
            {
                while (enumerator.MoveNext())
                {
                    TerminalToken terminal = enumerator.Current;
                    if (terminal == null)
                    {
                        continue;
                    }

                    var terminalLocation = new Location(terminal.Location);
                    if (string.Equals(terminal.Text, "GO", StringComparison.OrdinalIgnoreCase))
                    {
                        result.GoPositions.Add(terminalLocation);
                        if (location != null && location.Position <= terminalLocation.Position)
                        {
                            result.EndGoBlock = terminalLocation;
                            break;
                        }
                        result.ClearTerminals();
                        result.CurrentTerminal = null;
                        continue;
                    }

                    result.AddTerminal(terminal);
                    if (location != null && terminalLocation.Position < location.Position
                        && result.CurrentGoBlockTerminals.Count > 0
                        && ReferenceEquals(result.CurrentGoBlockTerminals[result.CurrentGoBlockTerminals.Count - 1], terminal))
                    {
                        result.CurrentTerminal = terminal;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A name the user may still be typing: an identifier, a variable, a quoted name and, when
        /// withKeywords is set, a keyword
        /// </summary>
        internal static bool IsExtendedTerminal(TerminalToken terminal)
        {
            return IsExtendedTerminal(terminal, false);
        }

        internal static bool IsExtendedTerminal(TerminalToken terminal, bool withKeywords)
        {
            string text = terminal?.Text;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            char first = text[0];
            if (!(char.IsLetter(first) || first == '_' || first == '@' || first == '#' || first == '[' || first == '"'))
            {
                return false;
            }

            bool isKeyword = terminal.Symbol != null && string.Equals(terminal.Symbol.Name, text, StringComparison.OrdinalIgnoreCase);
            return withKeywords || !isKeyword;
        }

        /// <summary>
        /// The statement at index joined with the error statements next to it, so that an unfinished
        /// statement is analysed as one; null when index is out of range
        /// </summary>
        internal static Statement MergeErrorStatements(int index, List<Statement> statements)
        {
            if (statements == null || index < 0 || index >= statements.Count || statements[index] == null)
            {
                return null;
            }

            int first = index;
            int last = index;
            while (first > 0 && statements[first - 1] != null
                && (statements[first - 1].IsErrorStatement || statements[first].IsErrorStatement))
            {
                first--;
            }
            while (last < statements.Count - 1 && statements[last + 1] != null
                && (statements[last + 1].IsErrorStatement || statements[last].IsErrorStatement))
            {
                last++;
            }

            if (first == last)
            {
                return statements[index];
            }

            var merged = new Statement(statements[first].SplitByGoResult, statements[first].BeginLocation, "{0}")
            {
                IsErrorStatement = true
            };
            for (int i = first; i <= last; i++)
            {
                merged.Terminals.AddRange(statements[i].Terminals);
            }
            return merged;
        }
    }
}
