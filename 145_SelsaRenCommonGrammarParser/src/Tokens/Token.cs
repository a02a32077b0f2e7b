using System;
using System.Text;
using JetBrains.Annotations;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Garbages;

namespace SelsaRen.Common.GrammarParser.Tokens
{
  public abstract class Token
  {
    /// <summary>
    /// Grammar symbol index of the comma; a token right after a comma counts as first in its
    /// string.
    /// </summary>
    const int CommaSymbolIndex = 4;

    Symbol m_symbol;

    #region constructors

    protected Token(Symbol symbol)
    {
      m_symbol = symbol;
    }

    #endregion

    #region abstract properties

    [NotNull]
    public abstract GarbageContainer FollowingGarbage { get; }

    public abstract Location Location { get; }

    [NotNull]
    public abstract GarbageContainer PrecedingGarbage { get; }

    public abstract string Text { get; }

    /// <summary>
    /// Returns the text of the token if it is not garbage nor comment or empty otherwise
    /// </summary>
    public abstract string TextNonGarbageNonComment { get; }

    /// <summary>
    /// Returns the text of token with preceding and following garbages as a single string
    /// </summary>
    [NotNull]
    public abstract string TextWithGarbage { get; }

    /// <summary>
    /// Returns the text with preceding and following garbages as a single string if
    /// the token is not comment, or empty otherwise
    /// </summary>
    public abstract string TextWithGarbageNonComment { get; }

    /// <summary>
    /// For non-Terminal tokens clone only structure of tokens.
    /// So, for terminal tokens clone garbages and text too
    /// </summary>
    public abstract object Clone();

    #endregion

    #region properties

    /// <summary>
    /// Typed as an AST token. Not null when token is a comment.
    /// </summary>
    public CommentToken AsComment
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        var self = this as CommentToken;

        return self;
      }
    }

    /// <summary>
    /// Typed as an AST token. Not null when token is a nonterminal.
    /// </summary>
    [CanBeNull]
    public NonterminalToken AsNonterminal
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        var self = this as NonterminalToken;

        return self;
      }
    }

    /// <summary>
    /// Typed as an AST token. Not null when token is a terminal.
    /// </summary>
    [CanBeNull]
    public TerminalToken AsTerminal
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        var self = this as TerminalToken;

        return self;
      }
    }

    /// <summary>
    /// -1 means the token isn't placed in a parent's Tokens array, so Next returns null.
    /// </summary>
    public int ChildIndex { get; set; } = -1;

    /// <summary>
    /// Garbage following the token. Empty string if there is no garbage
    /// </summary>
    [NotNull]
    public string FollowingGarbageText
    {
      get
      {
        if (FollowingGarbage == null)
          return string.Empty;

        return FollowingGarbage.Text;
      }
    }

    [SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
    [SuppressMessage("Contracts", "CodeContractsSealClasses", Justification = "It is Ok to have Contract checks in auto-properties..")]
    public string FullPath
    {
      // Builds one line per node from this token up to the root, numbered from 0, showing symbol
      // index and symbol.
      get
      {
        var node = this;
        var pathLocation = new StringBuilder();
        var i = 0;

        while (node != null)
        {
          pathLocation.AppendFormat(CultureInfo.InvariantCulture,
                                    "{0,2} : token [{1}] '{2}'{3}",
                                    i++,
                                    node.Symbol.Index,
                                    node.Symbol,
                                    Environment.NewLine);

          node = node.Parent;
        }

        return pathLocation.ToString();
      }
    }

    /// <summary>
    /// Return true if token is a comment
    /// </summary>
    public bool IsComment
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        return (this is CommentToken);
      }
    }

    /// <summary>
    /// Return true if token is a first token in string.
    /// It doesn't matter language keyword or token
    /// </summary>
    public bool IsFirstInString
    {
      [SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      [SuppressMessage("Contracts", "CodeContractsSeals", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        // For a nonterminal the check uses its leftmost non-comment terminal. Throws
        // NullReferenceException when that terminal is null.
        var terminal = IsNonterminal ? AsNonterminal.LeftmostTerminalNonComment : AsTerminal;
        var precedingGarbage = terminal.PrecedingGarbage;

        var previousTerminal = terminal.PreviousTerminal;

        // A token counts as first when a line break precedes it, when nothing precedes it, or when
        // it follows a comma.
        if (precedingGarbage.IsContainLineBreak())
          return true;

        if (previousTerminal == null)
          return true;

        if (previousTerminal.Symbol.Index == CommaSymbolIndex)
          return true;

        return false;
      }
    }

    /// <summary>
    /// Determines whether a specified token is a nonterminal
    /// </summary>
    public bool IsNonterminal
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        return (this is NonterminalToken);
      }
    }

    /// <summary>
    /// Determines whether a specified token is a terminal
    /// </summary>
    public bool IsTerminal
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        return (this is TerminalToken);
      }
    }

    /// <summary>
    /// Succeeding token in parse tree
    /// </summary>
    public Token Next
    {
      get
      {
        // Next and Previous look only at siblings under the same parent, not across subtrees.
        if ((Parent == null) || (ChildIndex == -1))
          return null;

        if ((ChildIndex + 1) >= Parent.Tokens.Length)
          return null;

        return Parent.Tokens[ChildIndex + 1];
      }
    }

    /// <summary>
    /// Parent node in parse tree, null if this token is root node
    /// </summary>
    public NonterminalToken Parent { get; set; }

    /// <summary>
    /// Garbage preceding the token
    /// </summary>
    [NotNull]
    public string PrecedingGarbageText
    {
      get
      {
        if (PrecedingGarbage == null)
          return string.Empty;

        return PrecedingGarbage.Text;
      }
    }

    /// <summary>
    /// Preceding token in parse tree
    /// </summary>
    public Token Previous
    {
      get
      {
        // ChildIndex 0 has no previous sibling, and -1 means unplaced; both return null.
        if ((Parent == null) || (ChildIndex <= 0))
          return null;

        return Parent.Tokens[ChildIndex - 1];
      }
    }

    public string StringIndent
    {
      get
      {
        return PrecedingGarbage.StringIndent;
      }
    }

    /// <summary>
    /// Get the symbol of token
    /// </summary>
    public Symbol Symbol
    {
      get
      {
        return m_symbol;
      }
    }

    public object TagObject { get; set; }

    #endregion

    /// <summary>
    /// Move from current token to parent tokens and find token with passed symbol index.
    /// Return first finded token or null otherwise
    /// </summary>
    public Token FindParent(int symbolIndex)
    {
      // The search includes this token itself; returns null once the root is passed.
      Token node = this;
      while (node != null)
      {
        if (node.Symbol.Index == symbolIndex)
        {
          return node;
        }

        node = node.Parent;
      }
      return node;
    }

    public void GarbageClear()
    {
      if (PrecedingGarbage != null)
        PrecedingGarbage.Clear();
    }

    public void GarbageClearExceptLineBreak()
    {
      if (PrecedingGarbage != null)
        PrecedingGarbage.ClearExceptLineBreak();
    }

    /// <summary>
    /// Next node in parse tree that are not comment
    /// </summary>
    public Token NextNonComment()
    {
      return NextNonComment(1);
    }

    /// <summary>
    /// Shift specified number of non comments tokens.
    /// </summary>
    /// <param name="skipCount">skip token count</param>
    public Token NextNonComment(int skipCount)
    {
      // skipCount counts non-comment siblings to pass, so 1 yields the nearest one. A value of 0
      // or less never reaches zero by decrement and walks to the end, returning null.
      var token = Next;

      while (token != null)
      {
        if (!token.IsComment)
        {
          skipCount--;

          if (skipCount == 0)
          {
            break;
          }
        }

        token = token.Next;
      }

      return token;
    }

    /// <summary>
    /// Previous node in parse tree that are not comments
    /// </summary>
    public Token PreviousNonComment()
    {
      return PreviousNonComment(1);
    }

    /// <summary>
    /// Shift specified number of non comments tokens.
    /// </summary>
    /// <param name="skipCount">skip token count</param>
    public Token PreviousNonComment(int skipCount)
    {
      // Same counting as NextNonComment, walking back through preceding siblings.
      var token = Previous;

      while (token != null)
      {
        if (!token.IsComment)
        {
          skipCount--;

          if (skipCount == 0)
          {
            break;
          }
        }

        token = token.Previous;
      }

      return token;
    }

    /// <summary>
    /// Replaces all preceding whitespace and comments with a single line break.
    /// </summary>
    public void ShiftToNewLine()
    {
      if (PrecedingGarbage != null)
        PrecedingGarbage.Initialize(Environment.NewLine);
    }

    public override string ToString()
    {
      return StringHelper.GetPrintableText(TextWithGarbage);
    }

    internal void SetSymbol([NotNull] Symbol inSymbol)
    {
      m_symbol = inSymbol;
    }
  }
}
