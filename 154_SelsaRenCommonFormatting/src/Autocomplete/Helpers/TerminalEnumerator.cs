/*
 * Splits a text into grammar terminals for autocomplete and shifts their positions by a base
 * location so they refer to the enclosing document. ReadNext pulls one symbol from a Tokenizer
 * over the stored text. A lexical error that starts with '[' or '"' and runs past a line break is
 * cut into an error terminal plus terminals retokenized from the rest, and all but the first of
 * these are queued in the inherited Buffer. Reset rebuilds the tokenizer so reading starts again
 * at the beginning of the text.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Tokens;
using Location = SelsaRen.Common.GrammarParser.Location;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal class TerminalEnumerator : BaseTerminalEnumerator
	{
		#region Fields

		/// <summary>
		/// Offset added to every token location this enumerator produces.
		/// </summary>
		private readonly Location m_baseLocation;
		private readonly string m_text;
		/// <summary>
		/// Replaced on each Initialize, so Reset restarts reading from the first character of
		/// m_text.
		/// </summary>
		private Tokenizer m_tokenizer;
		#endregion

		#region Constructors and destructors

		internal TerminalEnumerator(string text, Location baseLocation)
		{
			m_text = text;
			m_baseLocation = baseLocation;

			Initialize();
		}

		#endregion

		#region Methods

		public override void Reset()
		{
			Initialize();
		}

		protected internal override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_tokenizer?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns true only when a lexical-error token was split. The first piece becomes
		/// CurrentTerminal and the rest go ahead of anything already in Buffer, keeping their
		/// original order. Example: pieces [A, B, C] are reversed to [C, B, A], A is removed, then
		/// C and B are each added at the front, leaving B, C at the head of Buffer.
		/// </summary>
		protected internal virtual bool ProcessErrorTerminals(Symbol symbol, string tokenText, Location location)
		{
			var tokens = null as List<TerminalToken>;
			if (symbol.Index == 1 /* lexical error */)
			{
				tokens = ResolveLexicalError(tokenText, location);
			}

			if (tokens != null && tokens.Count > 0)
			{
				CurrentTerminal = tokens[0];

				tokens.Reverse();
				tokens.RemoveAt(tokens.Count - 1);
				foreach (var token in tokens)
				{
					Buffer.AddFirst(token);
				}
				return true;
			}
			return false;
		}

		protected internal override bool? ReadNext()
		{
			var symbol = m_tokenizer.ReadToken();

			// A null symbol means the tokenizer has no more input, which is reported as false.
			if (symbol == null)
			{
				return false;
			}

			// The location passed here already includes the base offset, so split pieces built
			// from it need no further shifting against m_baseLocation.
			if (ProcessErrorTerminals(symbol, m_tokenizer.TokenText, AddBaseLocation(m_tokenizer.TokenLocation, m_baseLocation)))
			{
				TokenReadPostProcess(CurrentTerminal);
				return true;
			}

			// Ordinary tokens, including lexical errors that were not split, become
			// CurrentTerminal and are returned as null rather than true; only the split path calls
			// TokenReadPostProcess here.
			CurrentTerminal = new TerminalToken(m_tokenizer.TokenSymbol, m_tokenizer.TokenText, AddBaseLocation(m_tokenizer.TokenLocation, m_baseLocation), new GarbageContainer());

			return null;
		}

		private static void AddBaseLocation(SelsaRen.Common.Formatting.SyntaxHighlighting.Location location, SelsaRen.Common.Formatting.SyntaxHighlighting.Location baseLocation)
		{
			location.Position += baseLocation.Position;
			location.Line += baseLocation.Line;
			if (location.Line == baseLocation.Line)
			{
				location.Column += baseLocation.Column;
			}
		}

		private static Location AddBaseLocation(Location location, Location baseLocation)
		{
			int position = location.Position + baseLocation.Position;
			int line = location.Line + baseLocation.Line;
			int column = location.Column;

			if (line == baseLocation.Line)
			{
				column += baseLocation.Column;
			}

			return new Location(position, line, column);
		}

		private void Initialize()
		{
			CurrentTerminal = null;

			m_tokenizer = new Tokenizer(GrammarLoader.Grammar);
			m_tokenizer.Initialize(m_text, Tokenizer.DataSource.String);
		}

		private static List<TerminalToken> ResolveLexicalError(string text, Location location)
		{
			// An error is split only when it opens with '[' or '"', a line break follows, and at
			// least two characters remain after the run of CR/LF characters; otherwise null leaves
			// the error token whole.
			if (text.StartsWith("[", StringComparison.OrdinalIgnoreCase) || text.StartsWith("\"", StringComparison.OrdinalIgnoreCase))
			{
				int index = text.IndexOfAny(new char[] { '\r', '\n' });
				if (index >= 0)
				{
					while (index < text.Length)
					{
						if (text[index] == '\r' || text[index] == '\n')
						{
							index++;
						}
						else
							break;
					}

					// Example: for a quote, abc, CR, LF, then x = 1 (11 characters), the first
					// break is at 4, the skip stops at 6, and 7 < 11, so the error piece ends
					// after LF and x = 1 is retokenized.
					if (index + 1 < text.Length)
					{
						var tokens = new List<TerminalToken>();

						// The error piece keeps its trailing line breaks, takes symbol 1 from the
						// grammar's symbol table, and sits at the original location.
						string error = text.Substring(0, index);

						tokens.Add(new TerminalToken(
							GrammarLoader.Grammar.GetSymbolTable()[1], error,
							new Location(location), new GarbageContainer()));

						text = text.Remove(0, index);

						using (var tokenizer = new Tokenizer(GrammarLoader.Grammar))
						{
							tokenizer.Initialize(text, Tokenizer.DataSource.String);
							var errorLocation = new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(location);
							char last = '\0';
							// errorLocation starts at the error's location and is run through
							// ProcessText with the error text; it then serves as the base offset
							// for each retokenized piece.
							errorLocation.ProcessText(error, ref last);

							while (true)
							{
								Symbol symbol = tokenizer.ReadToken();
								if (symbol == null)
								{
									break;
								}

								// Reading stops at symbol index 0 or at the end of input. Other
								// symbols, including further lexical errors, are added without
								// being split again.
								if (symbol.Index == 0)
								{
									break;
								}
								var currentLocation = new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(tokenizer.TokenLocation);
								AddBaseLocation(currentLocation, errorLocation);
								tokens.Add(new TerminalToken(
									symbol, tokenizer.TokenText, new Location(currentLocation.Position, currentLocation.Line, currentLocation.Column), new GarbageContainer()));
							}
						}
						return tokens;
					}
				}
			}
			return null;
		}
		#endregion
	}
}
