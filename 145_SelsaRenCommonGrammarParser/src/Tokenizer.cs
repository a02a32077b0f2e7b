/*
 * Turns input text, or a ready-made sequence of terminal tokens, into grammar symbols for the
 * parser, one per ReadToken call. Initialize chooses the source and stores the matching read
 * method in m_readSymbolDelegate; it also gives m_token and m_previousToken fresh Location
 * objects, so it has to run before the first ReadToken. For text, InternalReadToken walks the
 * grammar's DFA and keeps the longest accepted match, relying on the reader's
 * StartTokenRead/AcceptTokenRead pair to give back characters read past that match. Line and block
 * comments are finished by separate scanners, and with comment processing on, each comment is
 * stored in CommentTokens. ReadToken saves the current token as PreviousToken before reading the
 * next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser
{
    public sealed class Tokenizer: IDisposable
    {
        #region Constants

        /// <summary>
        /// Both readers return this character once input runs out, so it doubles as the
        /// end-of-input marker.
        /// </summary>
        internal const char END_OF_TEXT = '\x0000';

        #endregion

        #region Fields

        private readonly Location m_charLocation = new Location();
        /// <summary>
        /// Set only while a block comment body is being consumed; in the DFA scan, states accepting
        /// symbol index 3 are honoured only when it is set.
        /// </summary>
        private bool m_expectEndComments;
        private IEnumerator<TerminalToken> m_inputTerminals;
        private bool m_isCommentsProcessed;
        private bool m_isWhiteSpacesProcessed;
        /// <summary>
        /// Kept so that end of input from an enumerator can be placed just after the last
        /// terminal's text.
        /// </summary>
        private TerminalToken m_lastReadTerminal;
        private char m_previousChar;
        private Token m_previousToken;
        private ReadSymbolMethod m_readSymbolDelegate;
        private Token m_token;
        private ITokenizerReader m_tokenizerReader;
        /// <summary>
        /// Holds the text of the last error token; TokenText falls back to it when the current
        /// token has no text.
        /// </summary>
        private string m_tokenText = string.Empty;

        #endregion

        #region Constructors

        public Tokenizer(Grammar grammar)
        {
            Grammar = grammar;
        }

        #endregion

        #region Properties

        internal SimpleArray<Tokens.Token> CommentTokens { get; } = new SimpleArray<Tokens.Token>();

        internal Token CurrentToken => m_token;

        internal Grammar Grammar { get; }

        public bool IsBackgroundThread { get; set; }

        internal bool IsBlockCommentError { get; private set; }

        internal Token PreviousToken => m_previousToken;

        public long ProcessedPercentage { get; private set; }

        public ProgressInfoActionHandler ProgressInfoAction { get; set; }

        public Location TokenLocation => CurrentToken.Location;

        public Symbol TokenSymbol => CurrentToken.Symbol;

        /// <summary>
        /// Text is null when ReadToken returns the end symbol, so the last stored error text is
        /// returned then.
        /// </summary>
        public string TokenText => CurrentToken.Text ?? m_tokenText;

        internal GarbageContainer GarbageContainer { get; } = new GarbageContainer();

        internal bool ReplaceSpecialCharsWithSpace { get; set; } = true;

        #endregion

        #region Enums

        public enum DataSource
        {
            File,
            String
        }

        #endregion

        #region Methods

        #region Interface implementation

        /// <summary>
        /// Unlike Close, this keeps the reader reference after disposing it.
        /// </summary>
        public void Dispose()
        {
            if (m_tokenizerReader != null)
            {
                m_tokenizerReader.Dispose();
            }

            GC.SuppressFinalize(this);
        }

        #endregion

        public void Close()
        {
            if (m_tokenizerReader != null)
            {
                m_tokenizerReader.Dispose();
            }

            m_tokenizerReader = null;
        }

        /// <summary>
        /// The data source decides what input means: a file path opened with the system default
        /// encoding for File, or the text itself for String.
        /// </summary>
        public void Initialize(string input, DataSource inDataSource)
        {
            m_expectEndComments = false;
            this.m_readSymbolDelegate = InternalReadToken;

            switch (inDataSource)
            {
                case DataSource.File:

                    StreamReader streamReader = new StreamReader(input, System.Text.Encoding.Default);
                    m_tokenizerReader = new StreamTokenizerReader(streamReader);

                    break;
                case DataSource.String:
                    m_tokenizerReader = new StringTokenizerReader(input);
                    break;
            }

            // Clear gives each token a new Location; ReadToken and the read methods call
            // Location.Initialize on it, which needs a non-null object.
            m_previousToken.Clear();
            m_token.Clear();
            m_charLocation.Clear();

            // Resetting the previous character stops a '\n' at the very start from being treated
            // as the end of a "\r\n" pair.
            m_previousChar = END_OF_TEXT;
            
            GarbageContainer.Clear();
            
            CommentTokens.Clear();
            ProcessedPercentage = 0L;
        }

        /// <summary>
        /// Switches the tokenizer to replaying already-built terminals instead of scanning text;
        /// the reader is not used on this path.
        /// </summary>
        public void Initialize(IEnumerator<TerminalToken> terminalEnumerator)
        {
            this.m_readSymbolDelegate = InternalReadTokenFromTerminals;
            m_inputTerminals = terminalEnumerator;

            m_previousToken.Clear();
            m_token.Clear();
            m_charLocation.Clear();

            this.m_previousChar = END_OF_TEXT;

            GarbageContainer.Clear();

            CommentTokens.Clear();
            ProcessedPercentage = 0L;
        }

        /// <summary>
        /// Callers must call Initialize first; otherwise the read delegate is null.
        /// </summary>
        public Symbol ReadToken()
        {
            // A token whose symbol is null or has index 2, 3, 4 or 5 is not copied, so
            // PreviousToken keeps the last token of any other kind.
            if (m_token.Symbol != null &&
                m_token.Symbol.Index != 2 &&
                m_token.Symbol.Index != 5 &&
                m_token.Symbol.Index != 3 &&
                m_token.Symbol.Index != 4)
            {
                m_previousToken.Symbol = m_token.Symbol;
                m_previousToken.Text = m_token.Text;
                // A copy is made because the next read resets m_token.Location in place with
                // Initialize, which would otherwise move the saved location too.
                m_previousToken.Location = new Location(m_token.Location);
                m_previousToken.SyntaxNode = m_token.SyntaxNode;
                m_previousToken.CommentTokens = m_token.CommentTokens;
            }

            return this.m_readSymbolDelegate();
        }

        /// <summary>
        /// Reads the next symbol from the terminal enumerator, copying its symbol, text and
        /// location into m_token, and returns the end symbol once the enumerator is exhausted.
        /// </summary>
        internal Symbol InternalReadTokenFromTerminals()
        {
            m_token.Text = null;
            m_token.Location.Initialize(m_charLocation);
            IsBlockCommentError = false;

            if (!m_inputTerminals.MoveNext())
            {
                // At the end, the location is moved past the last terminal's text, so the end
                // token sits right after the final character; with no terminals read it keeps the
                // current character location.
                if (m_lastReadTerminal != null)
                {
                    m_token.Location.Initialize(m_lastReadTerminal.Location);
                    m_token.Location.ProcessText(m_lastReadTerminal.Text);
                }
                
                m_token.Symbol = Grammar.EndSymbol;
                
                return m_token.Symbol;
            }

            Symbol tokenSymbol = m_inputTerminals.Current.Symbol;
            m_token.Symbol = m_inputTerminals.Current.Symbol;
            m_token.Text = m_inputTerminals.Current.Text;
            m_token.Location.Initialize(m_inputTerminals.Current.Location);

            m_lastReadTerminal = m_inputTerminals.Current;

            // Whitespace text is stored in GarbageContainer, which goes with the next comment
            // token and is then cleared.
            if (tokenSymbol.SymbolType == SymbolType.WhiteSpace && m_isWhiteSpacesProcessed)
            {
                GarbageContainer.Initialize(m_token.Text);
            }

            if (m_isCommentsProcessed)
            {
                // Because && binds tighter than ||, this reads CommentLine || (CommentBlock &&
                // !IsBlockCommentError); on this path IsBlockCommentError is always false.
                if (m_token.Symbol.SymbolType == SymbolType.CommentLine || m_token.Symbol.SymbolType == SymbolType.CommentBlock && !IsBlockCommentError)
                {
                    CommentToken commentToken = new CommentToken(m_token.Symbol, m_token.Text, new Location(m_token.Location), GarbageContainer);

                    CommentTokens.Add(commentToken);

                    GarbageContainer.Clear();
                }
            }

            return m_token.Symbol;
        }

        internal void SetCommentsProcessed(bool value)
        {
            m_isCommentsProcessed = value;
        }

        internal void SetTokenCommentTokens(SimpleArray<Tokens.Token> inCommentTokens)
        {
            m_token.CommentTokens = inCommentTokens;
        }

        internal void SetTokenSyntaxNode(object inSyntaxNode)
        {
            m_token.SyntaxNode = inSyntaxNode;
        }

        internal void SetWhiteSpacesProcessed(bool value)
        {
            m_isWhiteSpacesProcessed = value;
        }

        /// <summary>
        /// Scans one token from the reader by walking the DFA from its initial state and keeping
        /// the last accepting state reached, so the longest match wins. Characters read beyond that
        /// match are given back by the reader on the next StartTokenRead. Comment tokens are then
        /// extended by hand, and input that matches nothing becomes an error token of at least one
        /// character.
        /// </summary>
        private Symbol InternalReadToken()
        {
            // Called first so characters read past the previous token's match are served again
            // before new input.
            m_tokenizerReader.StartTokenRead();

            m_token.Text = null;
            m_token.Location.Initialize(m_charLocation);
            IsBlockCommentError = false;

            Symbol tokenSymbol = null;
            char character = PeekChar();

            // Empty input or a finished stream yields the end symbol with no text, and the
            // location is left as it was.
            if (character == END_OF_TEXT)
            {
                m_token.Symbol = Grammar.EndSymbol;
                return m_token.Symbol;
            }

            // Only the first character is mapped here; characters peeked inside the loop keep
            // their value unless the non-ASCII mapping below applies.
            if (ReplaceSpecialCharsWithSpace && character < ' ')
            {
                character = ' ';
            }

            Location lastLocation = new Location();
            DfaState lastState = Grammar.DfaInitialState;

            while (true)
            {
                if (character >= 0x007f)
                {
                    character = char.IsLetter(character)
                                    ? 'q'
                                    : char.IsWhiteSpace(character) ||
                                      Equals(character, '\xA0') ||
                                      Equals(character, '\x200B')
                                          ? ' '
                                          : IsMoneyCharacter(character)
                                                ? '$'
                                                : '\b';
                }

                int nextIndex = lastState.GetNextIndex(character);

                // int.MinValue from GetNextIndex means no transition, which ends the scan.
                lastState = nextIndex == int.MinValue ? null : Grammar.GetDfaStateTable()[nextIndex];

                if (lastState == null)
                {
                    break;
                }

                ReadChar();

                bool expectMap = false;

                if (lastState.AcceptSymbol != null)
                {
                    // For the symbol with index 794, acceptance is skipped when the next character
                    // is ':', so the scan keeps going and accepts a longer match or none.
                    if (lastState.AcceptSymbol.Index == 794)
                    {
                        character = PeekChar();

                        if (character == ':')
                        {
                            expectMap = true;
                        }
                    }

                    if (m_expectEndComments || lastState.AcceptSymbol.Index != 3)
                    {
                        if (expectMap == false)
                        {
                            // Each accept overwrites the previous one, recording the symbol, the
                            // location after the match and the reader's accepted text.
                            tokenSymbol = lastState.AcceptSymbol;
                            lastLocation.Initialize(m_charLocation);
                            m_tokenizerReader.AcceptTokenRead();
                        }
                    }
                }

                character = PeekChar();
            }

            if (tokenSymbol != null)
            {
                // Characters read past the match are given back, so the location is set back to
                // the end of the accepted text to match.
                m_charLocation.Initialize(lastLocation);
                m_token.Symbol = tokenSymbol;
                m_token.Text = m_tokenizerReader.Text;

                switch (tokenSymbol.SymbolType)
                {
                    case SymbolType.WhiteSpace:
                        if (m_isWhiteSpacesProcessed)
                        {
                            GarbageContainer.Initialize(m_token.Text);
                        }

                        break;
                    case SymbolType.CommentLine:
                        // The DFA only recognises the comment start; the rest of the line up to
                        // '\r', '\n' or end of input is read here, and the second AcceptTokenRead
                        // takes it into the text.
                        ProcessLineComment();
                        m_tokenizerReader.AcceptTokenRead();
                        m_token.Text = m_tokenizerReader.Text;

                        break;
                    case SymbolType.CommentBlock:
                        m_expectEndComments = true;

                        // An unterminated block comment becomes an error token, and its text still
                        // holds everything read up to the end of input.
                        if (ProcessBlockComment() == false)
                        {
                            IsBlockCommentError = true;
                            m_token.Symbol = Grammar.ErrorSymbol;
                        }

                        m_tokenizerReader.AcceptTokenRead();
                        m_token.Text = m_tokenizerReader.Text;
                        m_expectEndComments = false;
                    
                        break;
                }

                if (m_isCommentsProcessed)
                {
                    // Comment text and a copy of its location are stored together with
                    // GarbageContainer, which is then cleared so whitespace is attached to one
                    // comment only.
                    if (m_token.Symbol.SymbolType == SymbolType.CommentLine || m_token.Symbol.SymbolType == SymbolType.CommentBlock && !IsBlockCommentError)
                    {
                        CommentToken commentToken = new CommentToken(m_token.Symbol, m_tokenizerReader.Text, new Location(m_token.Location), GarbageContainer);

                        CommentTokens.Add(commentToken);

                        GarbageContainer.Clear();
                    }
                }
            }
            else
            {
                // No accepting state was reached, so everything read during the scan becomes the
                // error text.
                m_tokenizerReader.AcceptTokenRead();

                m_tokenText = m_tokenizerReader.Text;
                m_token.Symbol = Grammar.ErrorSymbol;

                // If not even the first character had a transition, nothing was read; one
                // character is consumed here so the next call starts after it. For example, an
                // unmatched '@' gives the error text "@".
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

        private static bool IsMoneyCharacter(char character)
        {
            int code = Convert.ToUInt16(character);
            switch (code)
            {
                case 162: // U+00a2 ¢ Cent Sign
                case 163: // U+00a3 £ Pound Sign
                case 164: // U+00a4 ¤ Currency Sign
                case 165: // U+00a5 ¥ Yen Sign
                case 2546: // U+09f2 ৲ Bengali Rupee Mark
                case 2547: // U+09f3 ৳ Bengali Rupee Sign
                case 3647: // U+0e3f ฿ Thai Currency Symbol Baht
                case 6107: // U+17db ៛ Khmer Currency Symbol Riel
                case 8352:
                case 8353:
                case 8354:
                case 8355:
                case 8356:
                case 8357:
                case 8358:
                case 8359:
                case 8360:
                case 8361: // U+20a9 ₩ Won Sign
                case 8362: // U+20aa ₪ New Sheqel Sign
                case 8363: // U+20ab ₫ Dong Sign
                case 8364: // U+20ac € Euro Sign
                case 8365: // U+20ad ₭ Kip Sign
                case 8366: // U+20ae ₮ Tugrik Sign
                case 8367: // U+20af ₯ Drachma Sign
                case 8368: // U+20b0 ₰ German Penny Sign
                case 8369: // U+20b1 ₱ Peso Sign
                case 65020: // U+fdfc ﷼ Rial Sign
                case 65129: // U+fe69 ﹩ Small Dollar Sign
                case 65284: // U+ff04 ＄ Fullwidth Dollar Sign
                case 65504: // U+ffe0 ￠ Fullwidth Cent Sign
                case 65505: // U+ffe1 ￡ Fullwidth Pound Sign
                case 65509: // U+ffe5 ￥ Fullwidth Yen Sign
                case 65510: // U+ffe6 ￦ Fullwidth Won Sign
                    return true;
                default:
                    return false;
            }
        }

        private char PeekChar()
        {
            return m_tokenizerReader.Peek();
        }

        private bool ProcessBlockComment()
        {
            int nestingDepth = 1;
            // A two-character window over the last reads; it starts as spaces so the first
            // character cannot pair with the already-consumed opening.
            char[] characters = new char[2] { ' ', ' ' };
            bool noNext = false;

            while (true)
            {
                char character = ReadChar();

                characters[0] = characters[1];
                characters[1] = character;

                if (character == END_OF_TEXT)
                {
                    return false;
                }

                if (noNext)
                {
                    noNext = false;
                }
                else if (characters[0] == '/' && characters[1] == '*')
                {
                    nestingDepth++;
                    noNext = true;
                }
                else if (characters[0] == '*' && characters[1] == '/')
                {
                    nestingDepth--;
                    noNext = true;

                    if (nestingDepth == 0)
                    {
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Stops before the line break, leaving it to be read as part of the next token.
        /// </summary>
        private void ProcessLineComment()
        {
            while (true)
            {
                switch (PeekChar())
                {
                    case '\n':
                        return;
                    case END_OF_TEXT:
                        return;
                    case '\r':
                        return;
                }

                ReadChar();
            }
        }

        /// <summary>
        /// Reads one character and advances the location: "\r\n" counts as one line break, with
        /// '\r' starting the new line and the following '\n' only moving the position; a lone '\n'
        /// or '\r' starts a new line, and any other character moves one column.
        /// </summary>
        private char ReadChar()
        {
            char value = m_tokenizerReader.Read();

            switch (value)
            {
                case '\n':
                    if (m_previousChar == '\r')
                    {
                        m_charLocation.NextPosition();
                    }
                    else
                    {
                        m_charLocation.NextLine();
                    }

                    break;
                case '\r':
                    m_charLocation.NextLine();

                    break;
                default:
                    m_charLocation.NextColumn();

                    break;
            }

            m_previousChar = value;

            return value;
        }

        /// <summary>
        /// Reports progress only when a handler is set and IsBackgroundThread is false, and only
        /// when the whole-number percentage changes; for example, position 512 of 2048 gives 25.
        /// </summary>
        private void SetProcessedPercentage()
        {
            if (ProgressInfoAction != null && !IsBackgroundThread)
            {
                var percentage = m_tokenizerReader.CurrentPosition * 100L / m_tokenizerReader.TextLength;

                if (percentage == ProcessedPercentage)
                {
                    return;
                }

                ProcessedPercentage = percentage;
                ProgressInfoAction(ProcessedPercentage);
            }
        }

        #endregion

        #region  Structs

        /// <summary>
        /// A value type held in fields and changed in place through them; copies such as
        /// CurrentToken share the same Location and comment list references.
        /// </summary>
        internal struct Token
        {
            #region Properties

            public Symbol Symbol { get; set; }

            internal string Text { get; set; }

            internal Location Location { get; set; }

            internal object SyntaxNode { get; set; }

            internal SimpleArray<Tokens.Token> CommentTokens { get; set; }

            #endregion

            #region Methods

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
                switch (Symbol.SymbolType)
                {
                    case SymbolType.Nonterminal:
                    case SymbolType.End:
                    case SymbolType.Error:
                        return Symbol.ToString();
                    default:
                        return StringHelper.GetPrintableText(Text);
                }
            }


            /// <summary>
            /// Two tokens are equal when symbol, text (ordinal comparison) and location all match,
            /// with null equal only to null; SyntaxNode and CommentTokens are not compared.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is Token))
                {
                    return false;
                }

                Token token = (Token)obj;

                if (Symbol != null)
                {
                    if (!Symbol.Equals(token.Symbol))
                    {
                        return false;
                    }

                }
                else if (token.Symbol != null)
                {
                    return false;
                }

                if (Text != null)
                {
                    if (!Text.Equals(token.Text, StringComparison.Ordinal))
                    {
                        return false;
                    }

                }
                else if (token.Text != null)
                {
                    return false;
                }

                if (Location != null)
                {
                    if (!Location.Equals(token.Location))
                    {
                        return false;
                    }

                }
                else if (token.Location != null)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// XOR of the same three members used by Equals, with null members contributing
            /// nothing, so equal tokens get equal hashes.
            /// </summary>
            public override int GetHashCode()
            {
                int result = 0;

                if (Symbol != null)
                {
                    result ^= Symbol.GetHashCode();
                }

                if (Text != null)
                {
                    result ^= Text.GetHashCode();
                }

                if (Location != null)
                {
                    result ^= Location.GetHashCode();
                }

                return result;
            }

            /// <summary>
            /// Sets the symbol on this token and on the syntax node it carries, which must be a
            /// Tokens.Token.
            /// </summary>
            internal void SetSymbol(Symbol inSymbol)
            {
                Symbol = inSymbol;
                ((Tokens.Token)SyntaxNode).SetSymbol(inSymbol);
            }

            #endregion

            #region  Internal methods

            /// <summary>
            /// Gives the token a fresh Location rather than clearing the old one, so copies made
            /// earlier keep their own location; SyntaxNode is left as it is.
            /// </summary>
            internal void Clear()
            {
                Symbol = null;
                Text = null;
                Location = new Location();
                CommentTokens = null;
            }

            #endregion
        }

        #endregion

        #region  Delegates

        private delegate Symbol ReadSymbolMethod();

        #endregion
    }
}
