using System;
using System.Linq;
using System.Text;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;

namespace SelsaRen.Common.GrammarParser.Tokens
{
    /// <summary>
    /// token that contains a terminal symbol
    /// </summary>
    public class TerminalToken : Token
    {
        #region Types
        //keywordType - 0, type - 1, identifier - 2, variable - 3

        /// <summary>
        /// How the terminal is used - as a keyword, identifier, data type, variable...
        /// </summary>
        /// <remarks>
        /// Because the same word could be used as several different parts of the script
        /// it is important to distinguish them.
        /// Default value is identifier.
        /// </remarks>
        /// <example>
        /// 'name' could be a column name (identifier), data type name (when declares table variable) or
        /// parameter name (variable)
        /// </example>
        public enum Type
        {
            /// <summary>
            /// Keyword
            /// </summary>
            Keyword = 0,

            /// <summary>
            /// Data type
            /// </summary>
            Type = 1,

            /// <summary>
            /// Identifier (default value)
            /// </summary>
            Identifier = 2,

            /// <summary>
            /// Variable (local or some other...)
            /// </summary>
            Variable = 3
        }
        #endregion

        #region Fields
        /// <summary>
        /// Symbol index of an identifier
        /// </summary>
        private const int IdSymbolIndex = 829;

        /// <summary>
        /// Symbol index of a variable
        /// </summary>
        private const int VariableSymbolIndex = 1570;

        /// <summary>
        /// Location of the terminal in the code
        /// </summary>
        private readonly Location m_location;

        /// <summary>
        /// Text of the terminal sans garbage
        /// </summary>
        /// <remarks>
        /// In most cases, it's better to use perfectly same text that was used in a script
        /// If it's preferable to use something else, it can be changed through SetText method
        /// </remarks>
        private string m_text;

        /// <summary>
        /// Last token in parsed scripts
        /// </summary>
        private bool m_isLastToken;

        /// <summary>
        /// Reference to the next token
        /// </summary>
        private TerminalToken m_nextTerminal;

        /// <summary>
        /// Reference to the preceding token
        /// </summary>
        private TerminalToken m_previousTerminal;

        /// <summary>
        /// Garbage (whitespaces and comments) that preceding the token
        /// </summary>
        /// <remarks>
        /// A terminal consist of Text and any other characters that precedes its text 
        /// (whitespaces, comments...)
        /// </remarks>
        /// <example>
        /// Terminal 'GO' can be held in -
        /// "GO" (PrecedingGarbage is empty)
        /// " \r\n  GO" (White new line, 2 spaces and LF set)
        /// " /* Comment \r\n */ GO" (White, commented text goes to nonwhite character...)
        /// </example>
        private readonly GarbageContainer m_precedingGarbage = new GarbageContainer();

        /// <summary>
        /// Garbage after the text, held only by the last token in the tree. Every other terminal
        /// gets its following garbage from the next terminal's preceding garbage, so this stays
        /// empty unless m_isLastToken is set.
        /// </summary>
        private readonly GarbageContainer m_followingGarbage = new GarbageContainer();
        #endregion

        #region Interface

        #region Construction
        /// <summary>
        /// Initialize new instance
        /// </summary>
        /// <param name="symbol">Symbol of the terminal</param>
        /// <param name="text">Text of the terminal sans garbage</param>
        /// <param name="precedingGarbage">Garbage that preceding the token</param>
        /// <param name="location">Terminal's location</param>
        /// <remarks>
        /// Do not use with hand-written code. Needed it for test
        /// </remarks>
        public TerminalToken(Symbol symbol, string text, Location location,
            GarbageContainer precedingGarbage) : base(symbol)
        {            
            // The text is stored as given, and case changes later rewrite it in place. A null text
            // would make TextWithGarbage drop the word and make the case methods throw.
            m_text = text;
            m_location = location;

            // The token's own container is filled from the argument, so later changes to the
            // garbage do not touch the caller's container.
            m_precedingGarbage.Initialize(precedingGarbage);
        }

        /// <summary>
        /// Initialize new instance
        /// </summary>
        /// <param name="symbol">Symbol of the terminal</param>
        /// <param name="text">Text of the terminal sans garbage</param>
        /// <param name="precedingGarbage">Garbage that preceding the token</param>
        /// <param name="location">Terminal's location</param>
        /// <param name="followingGarbage">Garbage that follows the token</param>
        /// <remarks>
        /// To be used when the token is the last in a parse tree (EOF)
        /// Do not create them with hand-written code - this constructor is provided for
        /// parser module
        /// </remarks>
        public TerminalToken(Symbol symbol, string text,
            Location location,
            GarbageContainer precedingGarbage,
            GarbageContainer followingGarbage)
            : this(symbol, text, location, precedingGarbage)
        {
            // This constructor always marks the token as the end of the tree, and
            // SetFollowingGarbage sets the same flag again.
            m_isLastToken = true;
            SetFollowingGarbage(followingGarbage);
        }
        #endregion

        /// <summary>
        /// Text portion of the token (sans garbage)
        /// </summary>
        public override string Text
        {
            get
            {
                return m_text;
            }
        }

        /// <summary>
        /// The text the token holds - with auxiliary characters
        /// that preceded the text
        /// </summary>
        public override string TextWithGarbage
        {
            get
            {
                StringBuilder text = new StringBuilder(1024);
                text.Append(PrecedingGarbage.Text);
                text.Append(m_text);

                // Following garbage is added only for the last token. Adding it for other tokens
                // would print it twice, because it is the next token's preceding garbage.
                if (m_isLastToken)
                {
                    text.Append(FollowingGarbage.Text);
                }

                return text.ToString();
            }
        }

        public override string TextWithGarbageNonComment
        {
            get
            {
                // A comment token yields an empty string here. For terminals, the text is returned
                // together with its garbage.
                return (IsTerminal && !IsComment ? TextWithGarbage : string.Empty);
            }
        }

        public override string TextNonGarbageNonComment
        {
            get
            {
                return (IsTerminal && !IsComment ? Text : string.Empty);
            }
        }

        /// <summary>
        /// Garbage items that precede the token
        /// </summary>
        public override GarbageContainer PrecedingGarbage
        {
            get
            {
                return m_precedingGarbage;
            }
        }

        public override GarbageContainer FollowingGarbage
        {
            get
            {
                if (m_isLastToken)
                {
                    return m_followingGarbage;
                }
                
                // A terminal that is not linked to a next terminal has no following garbage, so
                // this returns null rather than an empty container. Callers must check for null.
                if (NextTerminal == null)
                {
                    return null;
                }
                
                return NextTerminal.PrecedingGarbage;
            }
        }

        /// <summary>
        /// Location in the code
        /// </summary>
        public override Location Location
        {
            get
            {
                return m_location;
            }
        }

        /// <summary>
        /// Indicates can be considered as a last token in a parse tree
        /// </summary>
        /// <remarks>
        /// This terminal is EOF always (only when the tree is parsed
        /// though)
        /// </remarks>
        public bool IsLastToken
        {
            get
            {
                return m_isLastToken;
            }
        }

        public TerminalToken NextTerminal
        {
            get
            {
                return m_nextTerminal;
            }
        }

        public TerminalToken PreviousTerminal
        {
            get
            {
                return m_previousTerminal;
            }
        }

        public TerminalToken NextTerminalNonComment
        {
            get
            {
                TerminalToken terminal = NextTerminal;
                // Comment terminals in the chain are skipped. The result is null when only
                // comments follow.
                while (terminal != null && terminal.IsComment)
                {
                    terminal = terminal.NextTerminal;
                }

                return terminal;
            }
        }

        public TerminalToken PreviousTerminalNonComment
        {
            get
            {
                TerminalToken terminal = PreviousTerminal;
                while (terminal != null && terminal.IsComment)
                {
                    terminal = terminal.PreviousTerminal;
                }

                return terminal;
            }
        }

        /// <summary>
        /// Makes a copy of the terminal
        /// </summary>
        public override object Clone()
        {
            // The constructor used here sets the last-token flag, so the clone keeps the same
            // end-of-tree state. Neighbour links, parent and child index are not copied, so the
            // clone starts unlinked.
            if (!m_isLastToken)
            {
                return new TerminalToken(Symbol, Text, m_location,
                    (GarbageContainer)PrecedingGarbage.Clone());
            }
            else
            {
                return new TerminalToken(Symbol, Text, m_location,
                    (GarbageContainer)PrecedingGarbage.Clone(),
                    (GarbageContainer)FollowingGarbage.Clone());
            }
        }

        /// <summary>
        /// Changes the text of the terminal
        /// </summary>
        /// <param name="newText">New text of terminal</param>
        /// <remarks>
        /// Keyword, data type, variable, function and so are
        /// useful to be changed when formatting code
        /// </remarks>
        public void SetText(string newText)
        {
            m_text = newText;
        }

        /// <summary>
        /// Makes the terminal's text all uppercase, if case applies (as not in string literals)
        /// </summary>
        /// <param name="type">Terminal's type (keyword, type identifier...)</param>
        public void TextToUpper(Type type)
        {
            // For Identifier, Type and Variable, upper case applies whatever the symbol is.
            // Keywords are only changed when IsKeywordCaseApplied allows it.
            if (IsKeywordCaseApplied(type) ||
                type == Type.Type ||
                type == Type.Identifier ||
                type == Type.Variable)
            {
                m_text = m_text.ToUpperInvariant();
            }
        }

        /// <summary>
        /// Makes the terminal's text all lowercase, if case applies (as not in string literals)
        /// </summary>
        /// <param name="type">Terminal's type (keyword, type identifier...)</param>
        public void TextToLower(Type type)
        {
            if (IsKeywordCaseApplied(type) ||
                type == Type.Type ||
                type == Type.Identifier ||
                type == Type.Variable)
            {
                m_text = m_text.ToLowerInvariant();
            }
        }

        public void TextToCamel(Type type)
        {
            // Any value outside the four enum members falls through and leaves the text unchanged.
            switch (type)
            {
                case Type.Keyword:
                    TextToCamelForKeyword(type);
                    break;
                case Type.Type:
                    TextToCamelForType(type);
                    break;
                case Type.Identifier:
                    TextToCamelForIdentifier();
                    break;
                case Type.Variable:
                    TextToCamelForVariable();
                    break;
            }
        }

        public void TextToCamel(Type type, int offset)
        {
            if (offset == 0)
            {
                TextToCamel(type);
                return;
            }

            // When the offset reaches or passes the end of the text, no camel part is left, so the
            // whole word is lowered instead. This also keeps Substring from throwing when the
            // offset is past the end.
            if (offset >= m_text.Length)
            {
                TextToLower(type);
                return;
            }

            // Camel case with an offset applies to identifiers and variables only when the symbol
            // is the generic identifier or variable terminal, so a keyword used as a name keeps
            // its text.
            bool isIdentifier = type == Type.Identifier && Symbol.Index == IdSymbolIndex;
            bool isVariable = type == Type.Variable && Symbol.Index == VariableSymbolIndex;

            if (IsKeywordCaseApplied(type) ||
                type == Type.Type ||
                isIdentifier ||
                isVariable)
            {
                // The text is split at the offset: the head is lowered and the tail is
                // camel-cased. For an offset of 1 on "XNAME", "x" is joined with the camel form of
                // "NAME". A negative offset makes Substring throw.
                string lower = m_text.Substring(0, offset);
                string camel = m_text.Substring(offset);

                lower = lower.ToLowerInvariant();
                camel = StringHelper.ConvertToCamelCase(camel);

                m_text = $"{lower}{camel}";
            }
        }

        /// <summary>
        /// Removes all the garbage that follows the terminal
        /// </summary>
        public void ResetFollowingGarbage()
        {
            // Clearing the following garbage also drops the last-token status. After this,
            // FollowingGarbage comes from the next terminal.
            m_isLastToken = false;
            m_followingGarbage.Clear();
        }

        /// <summary>
        /// Sets the garbage that follows the terminal
        /// </summary>
        /// <param name="lastGarbageContainer">Garbage that will follow the terminal</param>
        public void SetFollowingGarbage(GarbageContainer lastGarbageContainer)
        {
            // Setting following garbage makes this terminal the last one, so TextWithGarbage
            // appends it from now on.
            m_isLastToken = true;
            m_followingGarbage.Initialize(lastGarbageContainer);
        }

        internal void SetNextTerminal(TerminalToken terminalToken)
        {
            m_nextTerminal = terminalToken;
        }

        internal void SetPreviousTerminal(TerminalToken terminalToken)
        {
            m_previousTerminal = terminalToken;
        }
        #endregion
        #region Implementation
        private void TextToCamelForKeyword(Type type)
        {
            // A keyword lexed as a plain identifier has no per-symbol camel spelling, so it is
            // looked up by its text. BinarySearch needs that list sorted under the same
            // case-insensitive comparer. A miss leaves the text unchanged.
            if (Symbol.Index == IdSymbolIndex)
            {
                int index =
                    Array.BinarySearch(TokenNames.GetCamelKeywordsAsIdentifier(), m_text, TokenNames.CaseInsensitiveComparer);
                if (index >= 0)
                {
                    m_text = TokenNames.GetCamelKeywordsAsIdentifier()[index];
                }
            }
            else if (IsKeywordCaseApplied(type))
            {
                // The camel spelling here is indexed by symbol index, so that table must have an
                // entry for every keyword symbol that IsKeywordCaseApplied accepts.
                m_text = TokenNames.GetCamelKeywordsAsTerminals()[Symbol.Index];
            }
        }

        private void TextToCamelForType(Type type)
        {
            // A type name lexed as an identifier is matched case-insensitively against the known
            // types. A user-defined type that is not in the list falls back to generic camel
            // conversion.
            if (Symbol.Index == IdSymbolIndex)
            {
                int index =
                    Array.BinarySearch(TokenNames.GetCamelTypes(), m_text, TokenNames.CaseInsensitiveComparer);
                if (index >= 0)
                {
                    m_text = TokenNames.GetCamelTypes()[index];
                    return;
                }

                m_text = StringHelper.ConvertToCamelCase(m_text);

                return;
            }

            // A type with its own symbol is only converted when its text is one of the known
            // types. The result is then taken from the keyword table by symbol index.
            if (IsTypeCaseApplied(type))
            {
                m_text = TokenNames.GetCamelKeywordsAsTerminals()[Symbol.Index];
            }
        }

        private void TextToCamelForIdentifier()
        {
            if (Symbol.Index == IdSymbolIndex)
            {
                m_text = StringHelper.ConvertToCamelCase(m_text);
            }
        }

        private void TextToCamelForVariable()
        {
            if (Symbol.Index == VariableSymbolIndex)
            {
                m_text = StringHelper.ConvertToCamelCase(m_text);
            }
        }

        private bool IsKeywordCaseApplied(Type type)
        {
            // Only keyword symbols whose bit is set in this set change case. Other keyword-typed
            // symbols keep their text under upper, lower and camel.
            return type == Type.Keyword && TokenNames.AllKeywordsSet2.GetBit(Symbol.Index);
        }

        private bool IsTypeCaseApplied(Type type)
        {
            return type == Type.Type && Array.BinarySearch(TokenNames.GetAllTypes(), m_text, TokenNames.CaseInsensitiveComparer) >= 0;
        }

        #endregion
    }
}
