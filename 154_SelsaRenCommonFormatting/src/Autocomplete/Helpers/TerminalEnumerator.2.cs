/*
 * Produces terminal tokens for a text fragment by running a Tokenizer over it and shifting each
 * location by a base location. ReadNext returns false when the tokenizer yields no symbol, and
 * null after setting CurrentTerminal to an ordinary token. It returns true when an unknown token
 * was split; the first piece then becomes CurrentTerminal and the rest are queued at the front of
 * Buffer. The constructor and Reset both call Initialize, which creates a new tokenizer over the
 * same text.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using Location = SelsaRen.Common.GrammarParser.Location;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal class TerminalEnumerator : BaseTerminalEnumerator
    {
        private readonly string m_text;
        private readonly Location m_baseLocation;

        private Tokenizer m_tokenizer;

        internal TerminalEnumerator(string text, Location baseLocation)
        {
            m_text = text;
            m_baseLocation = baseLocation;
            Initialize();
        }

        public override void Reset()
        {
            Initialize();
        }

        protected internal override void Dispose(bool disposing)
        {
            if (disposing && m_tokenizer != null)
            {
                m_tokenizer.Dispose();
            }
            base.Dispose(disposing);
        }

        protected internal override bool? ReadNext()
        {
            var symbol = m_tokenizer.ReadToken();
            if (symbol == null)
            {
                return false;
            }

            if (ProcessErrorTerminals(symbol, m_tokenizer.TokenText,
                AddBaseLocation(m_tokenizer.TokenLocation, m_baseLocation)))
            {
                TokenReadPostProcess(CurrentTerminal);
                return true;
            }

            CurrentTerminal = new TerminalToken(m_tokenizer.TokenSymbol, m_tokenizer.TokenText,
                AddBaseLocation(m_tokenizer.TokenLocation, m_baseLocation), new GarbageContainer());
            return null;
        }

        /// <summary>
        /// Only symbol index 1 (commented TK_Unknown) is resolved, and the queueing keeps the
        /// pieces in order. For [A, B, C], A becomes current and the list is reversed to [C, B, A].
        /// A is then removed, and AddFirst of C then B leaves B, C at the front of Buffer.
        /// </summary>
        protected internal virtual bool ProcessErrorTerminals(Symbol symbol, string tokenText,
            Location location)
        {
            List<TerminalToken> terminals = null;
            if (symbol.Index == 1)
            {
                // TK_Unknown
                terminals = ResolveLexicalError(tokenText, location);
            }

            if (terminals != null && terminals.Count > 0)
            {
                CurrentTerminal = terminals[0];
                terminals.Reverse();
                terminals.RemoveAt(terminals.Count - 1);
                foreach (TerminalToken terminal in terminals)
                {
                    Buffer.AddFirst(terminal);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits an unknown token that starts with "[" or a double quote and contains a line
        /// break. Everything up to and including the first run of CR/LF characters stays one
        /// unknown token, and the remainder is re-tokenized. For "[ab\r\ncd" the first break is at
        /// 3, lineBreak advances to 5, and since 6 &lt; 7 the pieces are "[ab\r\n" and the tokens
        /// of "cd". With one character after the run, as in "[ab\r\nc", null is returned.
        /// </summary>
        private static List<TerminalToken> ResolveLexicalError(string text, Location location)
        {
            if (text.StartsWith("[", System.StringComparison.OrdinalIgnoreCase) ||
                text.StartsWith("\"", System.StringComparison.OrdinalIgnoreCase))
            {
                int lineBreak = text.IndexOfAny(new[] { '\r', '\n' });
                if (lineBreak >= 0)
                {
                    while (lineBreak < text.Length && (text[lineBreak] == '\r' || text[lineBreak] == '\n'))
                    {
                        ++lineBreak;
                    }

                    if (lineBreak + 1 < text.Length)
                    {
                        var terminalTokens = new List<TerminalToken>();

                        string completeStatementText = text.Substring(0, lineBreak);
                        terminalTokens.Add(new TerminalToken(
                            GrammarLoader.Grammar.GetSymbolTable()[1], // TK_Unknown
                            completeStatementText, new Location(location), new GarbageContainer()));

                        text = text.Remove(0, lineBreak);
                        using (var tokenizer = new Tokenizer(GrammarLoader.Grammar))
                        {
                            tokenizer.Initialize(text, Tokenizer.DataSource.Text);
                            var baseLocation = new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(location);
                            char firstCharOnLine = '\0';
                            // ProcessText moves baseLocation past the first piece, so the
                            // remainder's token locations, which are relative to the remainder
                            // text, are offset to follow it.
                            baseLocation.ProcessText(completeStatementText, ref firstCharOnLine);

                            while (true)
                            {
                                var symbol = tokenizer.ReadToken();
                                if (symbol == null)
                                {
                                    break;
                                }
                                if (symbol.Index == 0)
                                {
                                    break;
                                }

                                var tokenLocation =
                                    new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(tokenizer.TokenLocation);
                                AddBaseLocation(tokenLocation, baseLocation);
                                terminalTokens.Add(new TerminalToken(symbol, tokenizer.TokenText,
                                    new Location(tokenLocation.Position, tokenLocation.Line, tokenLocation.Column), new GarbageContainer()));
                            }
                        }
                        return terminalTokens;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Shifts a location in place: position and line are always offset, the column only when
        /// the resulting line equals the base line. Base (100, 3, 5) with token (4, 0, 4) gives
        /// (104, 3, 9), while token (20, 1, 2) gives (120, 4, 2).
        /// </summary>
        private static void AddBaseLocation(SelsaRen.Common.Formatting.SyntaxHighlighting.Location location, SelsaRen.Common.Formatting.SyntaxHighlighting.Location baseLocation)
        {
            location.Position += baseLocation.Position;
            location.Line += baseLocation.Line;
            if (location.Line == baseLocation.Line)
            {
                location.Column += baseLocation.Column;
            }
        }

        /// <summary>
        /// Same arithmetic as the overload above, but it returns a new location instead of changing
        /// the argument.
        /// </summary>
        private static Location AddBaseLocation(Location location, Location baseLocation)
        {
            int newPosition = location.Position + baseLocation.Position;
            int newLine = location.Line + baseLocation.Line;
            int newColumn = (location.Column);
            if (newLine == baseLocation.Line)
            {
                newColumn += baseLocation.Column;
            }

            return new Location(newPosition, newLine, newColumn);
        }

        private void Initialize()
        {
            CurrentTerminal = null;
            m_tokenizer = new Tokenizer(GrammarLoader.Grammar);
            m_tokenizer.Initialize(m_text, Tokenizer.DataSource.Text);
        }
    }
}
