using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;

namespace SelsaRen.Common.GrammarParser.Tokens
{
    /// <summary>
    /// base token that represent a symbol read from data/identifier
    /// </summary>
    public abstract class Token
    {
        /// <summary>
        /// Symbol index of the end of file
        /// </summary>
        private const int EofSymbolIndex = 4;

        /// <summary>
        /// data/identifier read from data/identifier buffer
        /// </summary>
        private Symbol m_symbol;

        /// <summary>
        /// parent token stores this token
        /// </summary>
        private NonterminalToken m_parent;

        /// <summary>
        /// extra data object that users may use
        /// </summary>
        private object m_tagObject;

        /// <summary>
        /// Text (sans garbage) of a token (terminal or nonterminal)
        /// </summary>
        public abstract string Text
        {
            get;
        }

        /// <summary>
        /// Text of the token with disregarded garbage (whitespaces and so)
        /// </summary>
        public abstract string TextWithGarbage
        {
            get;
        }

        /// <summary>
        /// Text of the token with disregarded garbage (whitespaces and so)
        /// </summary>
        public abstract string TextWithGarbageNonComment
        {
            get;
        }

        /// <summary>
        /// Text of the token with disregarded garbage (whitespaces and so)
        /// </summary>
        public abstract string TextNonGarbageNonComment
        {
            get;
        }

        /// <summary>
        /// Garbage mixed in a code that preceds the token's text
        /// </summary>
        public abstract GarbageContainer PrecedingGarbage
        {
            get;
        }

        /// <summary>
        /// Garbage mixed in a code that follows the token's text
        /// </summary>
        public abstract GarbageContainer FollowingGarbage
        {
            get;
        }

        /// <summary>
        /// Location in the code
        /// </summary>
        public abstract Location Location
        {
            get;
        }

        /// <summary>
        /// Makes a copy of a token
        /// </summary>
        public abstract object Clone();

        /// <summary>
        /// Initialize new instance
        /// </summary>
        /// <param name="symbol">Symbol that token represents</param>
        protected Token(Symbol symbol)
        {
            this.m_symbol = symbol;
        }

        /// <summary>
        /// A value of -1 means the token has not been placed in a parent. Previous and Next then
        /// return null.
        /// </summary>
        private int m_childIndex = -1;
        
        /// <summary>
        /// parent token that holds the token
        /// </summary>
        public NonterminalToken Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
            }
        }

        public int ChildIndex
        {
            get
            {
                return m_childIndex;
            }
            set
            {
                m_childIndex = value;
            }
        }

        public Token Previous
        {
            get
            {
                // A child index of 0 is the first child, so it has no previous sibling. Navigation
                // stays within one parent and never crosses into a cousin node.
                if (m_parent == null || m_childIndex <= 0)
                {
                    return null;
                }

                return m_parent.Tokens[m_childIndex - 1];
            }
        }

        public Token Next
        {
            get
            {
                // The bounds check stops at the parent's last child, which has no next sibling,
                // instead of indexing past the end of the array.
                if (m_parent == null || m_childIndex == -1 || 
                    m_childIndex + 1 >= m_parent.Tokens.Length)
                {
                    return null;
                }

                return m_parent.Tokens[m_childIndex + 1];
            }
        }

        /// <summary>
        /// Whitespaces and comments preceding the terminal's text
        /// </summary>
        public string PrecedingGarbageText
        {
            get
            {
                if (PrecedingGarbage != null)
                {
                    return PrecedingGarbage.Text;
                }
                
                return string.Empty;
            }
        }

        /// <summary>
        /// Whitespaces and comments following the terminal's text
        /// </summary>
        public string FollowingGarbageText
        {
            get
            {
                if (FollowingGarbage != null)
                {
                    return FollowingGarbage.Text;
                }
                
                return string.Empty;
            }
        }
        
        public string StringIndent
        {
            get
            {
                // Unlike PrecedingGarbageText, this has no null check and throws when
                // PrecedingGarbage is null.
                return PrecedingGarbage.StringIndent;
            }
        }

        public bool IsFirstInString
        {
            get
            {
                // For a nonterminal, its leftmost non-comment terminal is used. A nonterminal that
                // holds only comments would give null here and throw.
                TerminalToken terminalToken =
                    IsNonterminal ? AsNonterminal.LeftmostTerminalNonComment : AsTerminal;
                
                // A line break in the preceding garbage means the token starts a line even when a
                // terminal comes before it on the chain.
                if (terminalToken.PrecedingGarbage.IsContainLineBreak())
                {
                    return true;
                }

                TerminalToken previousTerminalToken = terminalToken.PreviousTerminal;
                // A token with no previous terminal, or whose previous terminal is the end-of-file
                // symbol, counts as first in its line.
                return previousTerminalToken == null || previousTerminalToken.Symbol.Index == EofSymbolIndex;
            }
        }

        #region Types
        /// <summary>
        /// Represents the token as a terminal
        /// </summary>
        public bool IsTerminal
        {
            get
            {
                return this is TerminalToken;
            }
        }

        /// <summary>
        /// Represents the token as a terminal
        /// </summary>
        public TerminalToken AsTerminal
        {
            get
            {
                return this as TerminalToken;
            }
        }
        
        /// <summary>
        /// Represents the token as a non-terminal
        /// </summary>
        public bool IsNonterminal
        {
            get
            {
                return this is NonterminalToken;
            }
        }

        /// <summary>
        /// Represents the token as a non-terminal
        /// </summary>
        public NonterminalToken AsNonterminal
        {
            get
            {
                return this as NonterminalToken;
            }
        }

        public bool IsComment
        {
            get
            {
                return this is CommentToken;
            }
        }

        public CommentToken AsComment
        {
            get
            {
                return this as CommentToken;
            }
        }
        #endregion

        /// <summary>
        /// Debug tool
        /// </summary>
        public string FullPath
        {
            get
            {
                Token token = this;

                StringBuilder path = new StringBuilder();
                int count = 0;

                while (token != null)
                {
                    // Each line shows the depth, starting at 0 for this token, then the symbol
                    // index and the symbol, walking up to the root.
                    path.AppendFormat(CultureInfo.InvariantCulture, "{0,2} : token [{1}] '{2}'{3}",
                        count++, token.Symbol.Index, token.Symbol, Environment.NewLine);

                    token = token.Parent;
                }

                return path.ToString();
            }
        }
        
        /// <summary>
        /// symbol read from data/identifier buffer
        /// </summary>
        public Symbol Symbol
        {
            get
            {
                return m_symbol;
            }
        }

        /// <summary>
        /// Object that can be used for different purposes
        /// </summary>
        public object TagObject
        {
            get
            {
                return m_tagObject;
            }
            set
            {
                m_tagObject = value;
            }
        }

        /// <summary>
        /// Erase all garbage mixed in a syntax tree
        /// </summary>
        public void GarbageClear()
        {
            // Only preceding garbage is cleared. For a terminal, its following garbage belongs to
            // the next terminal or, on the last token, is kept.
            if (PrecedingGarbage != null)
            {
                PrecedingGarbage.Clear();
            }
        }

        /// <summary>
        /// Erase all garbage mixed in a syntax tree
        /// </summary>
        public void GarbageClearExceptLineBreak()
        {
            if (PrecedingGarbage != null)
            {
                PrecedingGarbage.ClearExceptLineBreak();
            }
        }

        /// <summary>
        /// Seek in a syntax tree up the hierarchy for a token with the given symbol
        /// </summary>
        /// <param name="symbolIndex">Token symbol index</param>
        /// <remarks>
        /// Token tree is always descendant, which means the tree is structured so
        /// each child has a link to its parent, but not reversed.
        /// To find a token named EXPR in a parent which token hierarchy is 
        /// EXPR -&gt; COND EXPR -&gt; SEARCH_CONDITION ... same way as a parser used to create a tree,
        /// the method is needed
        /// </remarks>
        public Token FindParent(int symbolIndex)
        {
            // The search starts with this token itself, so a token whose symbol matches returns
            // itself rather than an ancestor.
            for (Token parent = this; parent != null; parent = parent.Parent)
            {
                if (parent.Symbol.Index == symbolIndex)
                {
                    return parent;
                }
            }

            return null;
        }
        
        public Token PreviousNonComment()
        {
            return PreviousNonComment(1);
        }

        /// <summary>
        /// A skip count of 1 returns the nearest non-comment sibling, and 2 returns the one before
        /// it. A count of 0 or less never reaches zero on decrement, so it walks to the first
        /// sibling and returns null.
        /// </summary>
        public Token PreviousNonComment(int skipCount)
        {
            Token temp = Previous;
            while (temp != null)
            {
                if (!temp.IsComment)
                {
                    skipCount--;

                    if (skipCount == 0)
                    {
                        return temp;
                    }
                }

                temp = temp.Previous;
            }

            return null;
        }

        public Token NextNonComment()
        {
            return NextNonComment(1);
        }

        /// <summary>
        /// This counts non-comment siblings forward the same way PreviousNonComment counts them
        /// backward. A count of 0 or less always returns null.
        /// </summary>
        public Token NextNonComment(int skipCount)
        {
            Token temp = Next;
            while (temp != null)
            {
                if (!temp.IsComment)
                {
                    skipCount--;

                    if (skipCount == 0)
                    {
                        return temp;
                    }
                }

                temp = temp.Next;
            }

            return null;
        }

        public void ShiftToNewLine()
        {
            if (PrecedingGarbage == null)
                return;

            // Any existing whitespace and comments before the token are replaced by a single line
            // break, so comments in that garbage are lost.
            PrecedingGarbage.Initialize(Environment.NewLine);
        }

        /// <summary>
        /// Text of the token with disregarded garbage (whitespaces and so)
        /// </summary>
        /// <returns>Text of the token with disregarded garbage (whitespaces and so)</returns>
        public override string ToString()
        {
            return StringHelper.GetPrintableText(TextWithGarbage);
        }

        internal void SetSymbol(Symbol inSymbol)
        {
            m_symbol = inSymbol;
        }
    }
}
