using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Token_Base = SelsaRen.Common.GrammarParser.Tokens.Token;

namespace SelsaRen.Common.GrammarParser
{
	public sealed class Tokenizer : IDisposable
	{
		/// <summary>
		/// Encapsulates source data from what the tokenizer read tokens.
		/// </summary>
		public enum DataSource : int
		{
			File,
			String
		}

		/// <summary>
		/// Encapsulate the current token read from input stream.
		/// </summary>
		internal struct Token
		{
			private Symbol m_symbol;
			private string m_text;
			private Location m_location;
			private object m_syntaxNode;
			private SimpleArray<Token_Base> m_commentTokens;

			public Symbol Symbol
			{
				get { return m_symbol; }
				set { m_symbol = value; }
			}

			internal string Text
			{
				get { return m_text; }
				set { m_text = value; }
			}

			internal Location Location
			{
				get { return m_location; }
				set { m_location = value; }
			}

			internal object SyntaxNode
			{
				get { return m_syntaxNode; }
				set { m_syntaxNode = value; }
			}

			internal SimpleArray<Token_Base> CommentTokens
			{
				get { return m_commentTokens; }
				set { m_commentTokens = value; }
			}

			/// <summary>
			/// Equality and the hash use only symbol, text and location; SyntaxNode and
			/// CommentTokens are ignored.
			/// </summary>
			public static bool operator ==(Token token1, Token token2)
			{
				return token1.Equals(token2);
			}

			public static bool operator !=(Token token1, Token token2)
			{
				return !token1.Equals(token2);
			}

			public override string ToString()
			{
				switch (m_symbol.SymbolType)
				{
					case SymbolType.Nonterminal:
					case SymbolType.End:
					case SymbolType.Error:
						return m_symbol.ToString();

					default:
						return StringHelper.GetPrintableText(m_text);
				}
			}
			public override bool Equals(object obj)
			{
				if (!(obj is Token))
				{
					return false;
				}

				Token token = (Token)obj;

				if (m_symbol != null)
				{
					if (!m_symbol.Equals(token.m_symbol))
					{
						return false;
					}
				}
				else if (token.m_symbol != null)
				{
					return false;
				}

				if (m_text != null)
				{
					if (!m_text.Equals(token.m_text, StringComparison.Ordinal))
					{
						return false;
					}
				}
				else if (token.m_text != null)
				{
					return false;
				}

				if (m_location != null)
				{
					if (!m_location.Equals(token.m_location))
					{
						return false;
					}
				}
				else if (token.m_location != null)
				{
					return false;
				}
				return true;
			}

			public override int GetHashCode()
			{
				int hashCode = 0;

				if (m_symbol != null)
				{
					hashCode ^= m_symbol.GetHashCode();
				}
				if (m_text != null)
				{
					hashCode ^= m_text.GetHashCode();
				}
				if (m_location != null)
				{
					hashCode ^= m_location.GetHashCode();
				}

				return hashCode;
			}

			internal void SetSymbol(Symbol inSymbol)
			{
				this.m_symbol = inSymbol;
				((Token_Base)m_syntaxNode).SetSymbol(inSymbol);
			}

			internal void Clear()
			{
				m_symbol = null;
				m_text = null;
				// A fresh Location detaches this token from any copy that shared the old one.
				m_location = new Location();
				m_commentTokens = null;
			}
		}

		delegate Symbol ReadSymbolMethod();

		// Indicates end of text. Returned from read when no data was available.
		internal const char END_OF_TEXT = '\0';

		private readonly Grammar m_grammar;
		private readonly Location m_charLocation = new Location();
		private char m_previousChar;
		private ITokenizerReader m_tokenizerReader;
		private Token m_token;
		private Token m_previousToken;
		private string m_tokenText = string.Empty;
		private bool m_replaceSpecialCharsWithSpace = true;
		private long m_processedPercentage;
		private bool m_isBackgroundThread;
		private ProgressInfoActionHandler m_progressInfoActionHandler;
		private SimpleArray<Token_Base> m_commentTokens = new SimpleArray<Token_Base>();
		private IEnumerator<TerminalToken> m_inputTerminals;
		private TerminalToken m_lastReadTerminal;
		private GarbageContainer m_garbageContainer = new GarbageContainer();
		private ReadSymbolMethod m_readSymbolDelegate;
		private bool m_expectEndComments;
		private bool m_isCommentsProcessed;
		private bool m_isWhiteSpacesProcessed;
		private bool m_isBlockCommentError;

		public Tokenizer(Grammar grammar)
		{
			m_grammar = grammar;
		}

		/// <summary>
		/// Gets the symbol of the current token.
		/// </summary>
		public Symbol TokenSymbol => CurrentToken.Symbol;

		/// <summary>
		/// Gets the text of the current token.
		/// </summary>
		public string TokenText => CurrentToken.Text ?? m_tokenText;

		/// <summary>
		/// Gets the position of the current token.
		/// </summary>
		public Location TokenLocation => CurrentToken.Location;

		/// <summary>
		/// Gets the percentage of end of text processed since the parsing is started.
		/// If the tokenizer is not being used by background thread the percentage is not updated.
		/// </summary>
		public long ProcessedPercentage => m_processedPercentage;

		/// <summary>
		/// Gets or sets whether tokenizer is being used in background thread or not.
		/// </summary>
		public bool IsBackgroundThread
		{
			get { return m_isBackgroundThread; }
			set { m_isBackgroundThread = value; }
		}

		/// <summary>
		/// Gets or sets the progress info action for the tokenizer.
		/// </summary>
		public ProgressInfoActionHandler ProgressInfoAction
		{
			get { return m_progressInfoActionHandler; }
			set { m_progressInfoActionHandler = value; }
		}

		/// <summary>
		/// Gets the associated grammar for this tokenizer.
		/// </summary>
		internal Grammar Grammar => m_grammar;

		/// <summary>
		/// Gets the current accepted token after ReadToken method is called.
		/// </summary>
		internal Token CurrentToken => m_token;

		/// <summary>
		/// Gets the previous accepted token before the current token.
		/// </summary>
		internal Token PreviousToken => m_previousToken;

		internal SimpleArray<Token_Base> CommentTokens => m_commentTokens;

		/// <summary>
		/// Gets true if current token is a block comment with syntax error, false otherwise.
		/// </summary>
		internal bool IsBlockCommentError => m_isBlockCommentError;

		internal GarbageContainer GarbageContainer => m_garbageContainer;

		public void Dispose()
		{
			if (m_tokenizerReader != null)
			{
				m_tokenizerReader.Dispose();
			}

			GC.SuppressFinalize(this);
		}

		public void Initialize(string input, DataSource inDataSource)
		{
			// All other tokens can be used without shifting in LALR(1) machine when 
			// comment terminal is found outside of the comment start and end.
			m_expectEndComments = false;

			// Set the method to readtoken
			m_readSymbolDelegate = InternalReadToken;

			if (inDataSource == DataSource.File)
			{
				// Encoding.Default is the system ANSI code page, so files in other encodings may
				// decode differently.
				StreamReader stream = new StreamReader(input, Encoding.Default);
				try
				{
					m_tokenizerReader = new StreamTokenizerReader(stream);
					// The stream is nulled once the reader owns it. The finally block then
					// disposes it only if the reader constructor threw.
					stream = null;
				}
				finally
				{
					if (stream != null)
					{
						stream.Dispose();
					}
				}
			}
			else if (inDataSource == DataSource.String)
			{
				m_tokenizerReader = new StringTokenizerReader(input);
			}

			m_previousToken.Clear();
			m_token.Clear();
			m_charLocation.Clear();

			m_previousChar = END_OF_TEXT;
			m_garbageContainer.Clear();
			m_commentTokens.Clear();
			m_processedPercentage = 0;
		}

		public void Initialize(IEnumerator<TerminalToken> terminalEnumerator)
		{
			// Set the method to readtokenFromTerminals
			m_readSymbolDelegate = InternalReadTokenFromTerminals;
			m_inputTerminals = terminalEnumerator;

			m_previousToken.Clear();
			m_token.Clear();
			m_charLocation.Clear();

			m_previousChar = END_OF_TEXT;
			m_garbageContainer.Clear();
			m_commentTokens.Clear();
			m_processedPercentage = 0;
		}
		public Symbol ReadToken()
		{
			if (m_token.Symbol != null)
			{
				// Tokens whose symbol index is 2, 5, 3 or 4 never replace the previous token.
				if (m_token.Symbol.Index != 2 &&
					m_token.Symbol.Index != 5 &&
					m_token.Symbol.Index != 3 &&
					m_token.Symbol.Index != 4)
				{
					m_previousToken.Symbol = m_token.Symbol;
					m_previousToken.Text = m_token.Text;
					// The location is copied because m_token.Location is reinitialised in place
					// for each new token.
					m_previousToken.Location = new Location(m_token.Location);
					m_previousToken.SyntaxNode = m_token.SyntaxNode;
					m_previousToken.CommentTokens = m_token.CommentTokens;
				}
			}
			return m_readSymbolDelegate.Invoke();
		}
		public void Close()
		{
			if (m_tokenizerReader != null)
			{
				m_tokenizerReader.Dispose();
			}
			m_tokenizerReader = null;
		}
		internal void SetCommentsProcessed(bool value)
		{
			m_isCommentsProcessed = value;
		}
		internal void SetWhiteSpacesProcessed(bool value)
		{
			m_isWhiteSpacesProcessed = value;
		}
		internal void SetTokenSyntaxNode(object inSyntaxNode)
		{
			m_token.SyntaxNode = inSyntaxNode;
		}
		internal void SetTokenCommentTokens(SimpleArray<Token_Base> inCommentTokens)
		{
			m_token.CommentTokens = inCommentTokens;
		}

		/// <summary>
		/// Gets or sets the flag if all special chars code should be replaced with space code or not
		/// while tokenizing the input.
		/// </summary>
		internal bool ReplaceSpecialCharsWithSpace
		{
			get { return m_replaceSpecialCharsWithSpace; }
			set { m_replaceSpecialCharsWithSpace = value; }
		}

		internal Symbol InternalReadTokenFromTerminals()
		{
			m_token.Text = null;
			m_token.Location.Initialize(m_charLocation);
			m_isBlockCommentError = false;

			// When the input is exhausted, the End symbol is placed just past the last terminal's
			// text.
			if (m_inputTerminals.MoveNext() == false)
			{
				// Return END terminal.
				if (m_lastReadTerminal != null)
				{
					m_token.Location.Initialize(m_lastReadTerminal.Location);
					m_token.Location.ProcessText(m_lastReadTerminal.Text);
				}
				m_token.Symbol = m_grammar.EndSymbol;
				return m_token.Symbol;
			}

			Symbol symbol = m_inputTerminals.Current.Symbol;
			m_token.Symbol = m_inputTerminals.Current.Symbol;
			m_token.Text = m_inputTerminals.Current.Text;
			m_token.Location.Initialize(m_inputTerminals.Current.Location);
			m_lastReadTerminal = m_inputTerminals.Current;

			switch (symbol.SymbolType)
			{
				case SymbolType.WhiteSpace:
					if (m_isWhiteSpacesProcessed)
					{
						m_garbageContainer.Initialize(m_token.Text);
					}
					break;
			}

			// Collect comment tokens when comments are processed.
			if (m_isCommentsProcessed)
			{
				switch (m_token.Symbol.SymbolType)
				{
					case SymbolType.CommentLine:
					case SymbolType.CommentBlock:
						if (!m_isBlockCommentError)
						{
							CommentToken commentToken = new CommentToken(m_token.Symbol, m_token.Text,
										new Location(m_token.Location), m_garbageContainer);
							m_commentTokens.Add(commentToken);
							m_garbageContainer.Clear();
						}
						break;

					default:
						break;
				}
			}
			return m_token.Symbol;
		}

		/// <summary>
		/// Currency characters are all fed to the DFA as '$', so one currency pattern matches every
		/// listed symbol.
		/// </summary>
		static bool IsMoneyCharacter(char character)
		{
			switch (character)
			{
				case '\u00A2':
				case '\u00A3':
				case '\u00A4':
				case '\u00A5':
				case '\u09F2':
				case '\u09F3':
				case '\u0E3F':
				case '\u17DB':
				case '\u20A0':
				case '\u20A1':
				case '\u20A2':
				case '\u20A3':
				case '\u20A4':
				case '\u20A5':
				case '\u20A6':
				case '\u20A7':
				case '\u20A8':
				case '\u20A9':
				case '\u20AA':
				case '\u20AB':
				case '\u20AC':
				case '\u20AD':
				case '\u20AE':
				case '\u20AF':
				case '\u20B0':
				case '\u20B1':
				case '\uFDFC':
				case '\uFE69':
				case '\uFF04':
				case '\uFFE0':
				case '\uFFE1':
				case '\uFFE5':
				case '\uFFE6':
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// This is the main routine of this class. It reads and segments the input string into tokens&#46;
		/// The results are stored in 'Token' member variable&#46; 
		/// <para>To read further tokens&#44; call this method repetitively&#46;</para>
		/// </summary>
		/// <returns></returns>
		private Symbol InternalReadToken()
		{
			m_tokenizerReader.StartTokenRead();

			m_token.Text = null;
			m_token.Location.Initialize(m_charLocation);
			m_isBlockCommentError = false;

			Symbol acceptSymbol = null;
			char currentChar = PeekChar();

			// END_OF_TEXT is '\0', so a literal NUL character in the input also ends tokenizing.
			if (currentChar == 0)
			{
				return m_token.Symbol = m_grammar.EndSymbol;
			}
			else if (m_replaceSpecialCharsWithSpace == true && currentChar < ' ')
			{
				currentChar = ' ';
			}

			// The last acceptable token ending position
			Location acceptCharLocation = new Location();
			DfaState dfaState = m_grammar.DfaInitialState;
			while (true)
			{

				// Non-ASCII characters are mapped to representatives before the DFA lookup:
				// currency becomes '$', whitespace ' ', letters 'q' and anything else '\b'. The
				// token text keeps the original characters.
				if (currentChar >= 127)
				{
					currentChar = IsMoneyCharacter(currentChar) ? '$' :
					char.IsWhiteSpace(currentChar) ? ' ' :
					char.IsLetter(currentChar) ? 'q' :
					currentChar == 160 ? ' ' : // 160 = No break space
					currentChar == 8203 ? ' ' : '\b'; // 8203 = Zero width space
				}

				int newIndex = dfaState.GetNextIndex(currentChar);
				// int.MinValue means there is no transition, which ends the scan.
				dfaState = (newIndex == int.MinValue ? null : m_grammar.GetDfaStateTable()[newIndex]);

				if (dfaState == null)
				{
					break;
				}

				ReadChar();

				// Finding the longest-matching token pattern
				if (dfaState.AcceptSymbol != null)
				{
					bool isRuleSymbol = false;

					// Symbol 794 is not accepted when the next character is ':'. The longest match
					// then falls back to an earlier accept.
					if (dfaState.AcceptSymbol.Index == 794)
					{
						currentChar = PeekChar();
						if (currentChar == ':')
						{
							isRuleSymbol = true;
						}
					}


					// Symbol index 3 is accepted only while m_expectEndComments is set.
					if ((m_expectEndComments || dfaState.AcceptSymbol.Index != 3)
						&& isRuleSymbol == false)
					{
						acceptSymbol = dfaState.AcceptSymbol;
						acceptCharLocation.Initialize(m_charLocation);
						// Every accept overwrites the previous one, so the longest match wins.
						m_tokenizerReader.AcceptTokenRead();
					}
				}
				currentChar = PeekChar();
			}

			if (acceptSymbol != null)
			{
				// The location resets to the accept end because characters scanned beyond it will
				// be read again on the next StartTokenRead.
				m_charLocation.Initialize(acceptCharLocation);

				// Now start analize the token
				m_token.Symbol = acceptSymbol;
				m_token.Text = m_tokenizerReader.Text;

				switch (acceptSymbol.SymbolType)
				{
					case SymbolType.WhiteSpace:
						if (m_isWhiteSpacesProcessed)
						{
							m_garbageContainer.Initialize(m_token.Text);
						}
						break;
					case SymbolType.CommentLine:
						// Continues to read all characters until the new line.
						ProcessLineComment();
						m_tokenizerReader.AcceptTokenRead();

						m_token.Text = m_tokenizerReader.Text;
						break;

					case SymbolType.CommentBlock:
						// The flag stays set only while the block comment body is read and is
						// cleared afterwards.
						m_expectEndComments = true;
						if (ProcessBlockComment() == false)
						{
							m_isBlockCommentError = true;
							m_token.Symbol = m_grammar.ErrorSymbol;
						}
						m_tokenizerReader.AcceptTokenRead();

						m_token.Text = m_tokenizerReader.Text;
						m_expectEndComments = false;
						break;
				}

				// Collect comment tokens when comments are processed.
				if (m_isCommentsProcessed)
				{
					switch (m_token.Symbol.SymbolType)
					{
						case SymbolType.CommentLine:
						case SymbolType.CommentBlock:
							if (!m_isBlockCommentError)
							{
								CommentToken commentToken = new CommentToken(m_token.Symbol, m_tokenizerReader.Text,
										new Location(m_token.Location), m_garbageContainer);
								m_commentTokens.Add(commentToken);
								m_garbageContainer.Clear();
							}
							break;

						default:
							break;
					}
				}



			}
			else
			{
				// Prepare the error token to return from the method.
				m_tokenizerReader.AcceptTokenRead();
				m_tokenText = m_tokenizerReader.Text;
				m_token.Symbol = m_grammar.ErrorSymbol;
				// If nothing matched, one character is consumed as the error token so the next
				// call makes progress.
				if (m_tokenText.Length == 0)
				{
					m_tokenText = new string(ReadChar(), 1);
					m_tokenizerReader.AcceptTokenRead();
				}
				m_token.Text = m_tokenText;
			}

			SetProcessedPercentage();

			return m_token.Symbol;
		}

		private void SetProcessedPercentage()
		{
			// we are set processed position percentage of text only if progress info action handle is set
			// is non background thread using.
			if (m_progressInfoActionHandler != null && !m_isBackgroundThread)
			{
				// This is integer percent; for example, 512 of 2048 gives 25. The handler fires
				// only when the value changes.
				long percentage = m_tokenizerReader.CurrentPosition * 100 / m_tokenizerReader.TextLength;
				if (percentage == m_processedPercentage)
				{
					return;
				}
				m_processedPercentage = percentage;
				m_progressInfoActionHandler.Invoke(ProcessedPercentage);
			}
		}
		private char ReadChar()
		{
			char ch = (char)m_tokenizerReader.Read();

			switch (ch)
			{
				// deal with CR-LF
				case '\r':
					m_charLocation.NextLine();
					break;
				case '\n':
					if (m_previousChar != '\r')
						m_charLocation.NextLine();
					else
						m_charLocation.NextPosition();
					break;
				default:
					m_charLocation.NextColumn();
					break;
			}

			m_previousChar = ch;

			return ch;
		}
		private char PeekChar()
		{
			return m_tokenizerReader.Peek();
		}

		private void ProcessLineComment()
		{
			while (true)
			{
				// The newline is peeked, not read, so the comment stops before it and the newline
				// is left for the next token.
				char ch = PeekChar();
				switch (ch)
				{
					case '\n':
					case END_OF_TEXT:	// EOF
					case '\r':	// '\r' '\n' are for handling Mac EOL
						{
							return;
						}
					default:
						ReadChar();
						break;
				}
			}
		}

		private bool ProcessBlockComment()
		{
			// A counter of opened comments.
			int counter = 1;

			// Store 2 chars for determining start and end of comments.
			char[] twoChars = { ' ', ' ' };

			// If used to skip reading an upcomming block comment syntax.
			bool skipReadCount = false;

			while (true)
			{
				char ch = ReadChar();
				twoChars[0] = twoChars[1];
				twoChars[1] = ch;

				if (ch == END_OF_TEXT)
				{
					return false;
				}
				else
				{
					if (skipReadCount == true)
					{
						skipReadCount = false;
					}
					else if (twoChars[0] == '/' && twoChars[1] == '*')
					{
						// Nested comments.
						counter++;
						skipReadCount = true;
					}
					else if (twoChars[0] == '*')
					{
						if (twoChars[1] == '/')
						{
							counter--;
							skipReadCount = true;

							if (counter == 0)
							{
								break;
							}
						}
					}
				}
			}
			return true;
		}
	}
}
