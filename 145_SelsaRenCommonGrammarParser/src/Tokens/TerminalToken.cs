/*
 * Models a leaf token of the parse tree: its text, its source location and the whitespace or other
 * garbage around it. Terminals are chained through NextTerminal and PreviousTerminal links that
 * only code in the same assembly sets. Each terminal owns the garbage before it. Trailing garbage
 * is stored only on the token flagged as last; any other token reads it from the next terminal's
 * preceding garbage, so each gap is held once. The case methods rewrite the stored text in place.
 * They pick a spelling from TokenNames tables or StringHelper, depending on the requested Type and
 * the symbol index.
 */
using System;
using System.Text;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Garbages;

namespace SelsaRen.Common.GrammarParser.Tokens
{
  /// <summary>
  /// Leaf token whose text can be changed after parsing by SetText and the case-conversion methods.
  /// </summary>
  public class TerminalToken : Token
  {
    #region fields

    /// <summary>
    /// Set once in the constructor; Clone passes it on unchanged.
    /// </summary>
    private readonly Location m_location;
    private string m_text;

    /// <summary>
    /// Holds content only while IsLastToken is true; ResetFollowingGarbage empties it.
    /// </summary>
    private readonly GarbageContainer m_followingGarbage = new GarbageContainer();
    private readonly GarbageContainer m_precedingGarbage = new GarbageContainer();

    #endregion

    /// <summary>
    /// The token always keeps its own container instance; the argument is only handed to
    /// Initialize.
    /// </summary>
    public TerminalToken(Symbol symbol, string text, Location location, GarbageContainer precedingGarbage)
      : base(symbol)
    {
      m_text = text;
      m_location = location;
      m_precedingGarbage.Initialize(precedingGarbage);
    }

    /// <summary>
    /// Builds the last token of a tree, the only one that carries its own trailing garbage.
    /// </summary>
    public TerminalToken(Symbol symbol, string text, Location location, GarbageContainer precedingGarbage, GarbageContainer followingGarbage)
      : this(symbol, text, location, precedingGarbage)
    {
      IsLastToken = true;
      SetFollowingGarbage(followingGarbage);
    }

    #region Token members

    public override GarbageContainer FollowingGarbage
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        // Only the last token answers from its own container.
        if (IsLastToken)
        {
          return m_followingGarbage;
        }

        // return preceding garbage of next terminal
        TerminalToken nextTerminal = NextTerminal;
        // Returns null when this is not the last token and no next terminal is linked, for example
        // on a fresh clone.
        if (nextTerminal != null)
        {
          return nextTerminal.PrecedingGarbage;
        }

        // not found
        return null;
      }
    }

    /// <summary>
    /// Flag that identifies the last token in AST
    /// </summary>
    public bool IsLastToken { get; private set; }

    public override Location Location
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        return m_location;
      }
    }

    /// <summary>
    /// Succeeding terminal token in parse tree
    /// </summary>
    public TerminalToken NextTerminal { get; private set; }

    /// <summary>
    /// Succeeding not comment terminal token in parse tree
    /// </summary>
    public TerminalToken NextTerminalNonComment
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        TerminalToken terminal = NextTerminal;
        // Skips any run of comment terminals; gives null if only comments follow.
        while ((terminal != null) && terminal.IsComment)
        {
          terminal = terminal.NextTerminal;
        }

        return terminal;
      }
    }

    public override GarbageContainer PrecedingGarbage
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        return m_precedingGarbage;
      }
    }

    public TerminalToken PreviousTerminal { get; private set; }

    /// <summary>
    /// Preceding not comment terminal token in parse tree
    /// </summary>
    public TerminalToken PreviousTerminalNonComment
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        TerminalToken terminal = PreviousTerminal;
        while ((terminal != null) && terminal.IsComment)
        {
          terminal = terminal.PreviousTerminal;
        }

        return terminal;
      }
    }

    /// <summary>
    /// Return the text of the token
    /// </summary>
    public override string Text
    {
      [return: SuppressMessage("Microsoft.Contracts", "TestAlwaysEvaluatingToAConstant", Justification = "It is Ok to have Contract checks in auto-properties..")]
      get
      {
        return m_text;
      }
    }

    /// <summary>
    /// Returns the text of the token when it isn't a comment, or empty otherwise
    /// </summary>
    public override string TextNonGarbageNonComment
    {
      get
      {
        if (IsTerminal && !IsComment)
        {
          return Text;
        }

        return string.Empty;
      }
    }

    /// <summary>
    /// Return preceding + token + following garbage strings as one
    /// </summary>
    public override string TextWithGarbage
    {
      get
      {
        // The 1024 is only the initial capacity; longer text still fits.
        var stringBuilder = new StringBuilder(1024);

        stringBuilder.Append(PrecedingGarbage.Text);
        stringBuilder.Append(m_text);

        // Other tokens leave trailing garbage out because it is the next terminal's preceding
        // garbage, so joining all terminals in order writes each gap once.
        if (IsLastToken)
        {
          stringBuilder.Append(FollowingGarbage.Text);
        }

        return stringBuilder.ToString();
      }
    }

    /// <summary>
    /// Returns the text of the token when it isn't a comment, or empty otherwise
    /// </summary>
    public override string TextWithGarbageNonComment
    {
      get
      {
        if (IsTerminal && !IsComment)
        {
          return TextWithGarbage;
        }

        return string.Empty;
      }
    }

    /// <summary>
    /// Clone current token
    /// If token is the last token, then inner garbages copied too
    /// </summary>
    public override object Clone()
    {
      // The clone gets no NextTerminal, PreviousTerminal or Parent links, so those must be linked
      // again before neighbours are read.
      return !IsLastToken
        ? new TerminalToken(Symbol, Text, m_location, (GarbageContainer)PrecedingGarbage.Clone())
        : new TerminalToken(Symbol, Text, m_location, (GarbageContainer)PrecedingGarbage.Clone(), (GarbageContainer)FollowingGarbage.Clone());
    }

    #endregion

    /// <summary>
    /// After this, FollowingGarbage falls back to the next terminal's preceding garbage.
    /// </summary>
    public void ResetFollowingGarbage()
    {
      IsLastToken = false;
      m_followingGarbage.Clear();
    }

    /// <summary>
    /// Marks this token as last.
    /// </summary>
    public void SetFollowingGarbage(GarbageContainer lastGarbageContainer)
    {
      IsLastToken = true;
      m_followingGarbage.Initialize(lastGarbageContainer);
    }

    public void SetText(string newText)
    {
      m_text = newText;
    }

    /// <summary>
    /// Set the text of the token in camel case according with passed type
    /// </summary>
    public void TextToCamel(Type type)
    {
      // Each of the four Type values has its own handler.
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
      // An offset of zero is the same as camel-casing the whole text.
      if (offset == 0)
      {
        TextToCamel(type);
        return;
      }

      // With text "ABCD" and offset 4 or more there is no suffix, so the whole text is lowered
      // instead. A negative offset makes Substring throw ArgumentOutOfRangeException.
      if (offset >= m_text.Length)
      {
        TextToLower(type);
        return;
      }

      // Identifier and Variable are converted only for their own symbol index, unlike in
      // TextToLower and TextToUpper.
      bool identifierSymbol = (type == Type.Identifier) && (Symbol.Index == IdentifierSymbolIndex);
      bool variableSymbol = (type == Type.Variable) && (Symbol.Index == VariableSymbolIndex);

      if (IsKeywordCaseApplied(type) || (type == Type.Type) || identifierSymbol || variableSymbol)
      {
        // With text "ABCDEF" and offset 2, "AB" becomes "ab" and is followed by ConvertToCamelCase
        // of "CDEF".
        string prefix = m_text.Substring(0, offset);
        string suffix = m_text.Substring(offset);

        prefix = prefix.ToLowerInvariant();
        suffix = StringHelper.ConvertToCamelCase(suffix);

        m_text = string.Format(CultureInfo.InvariantCulture, "{0}{1}", prefix, suffix);
      }
    }

    public void TextToLower(Type type)
    {
      // Type, Identifier and Variable are changed whatever the symbol index; Keyword only when its
      // bit is set.
      if (IsKeywordCaseApplied(type)
          || (type == Type.Type)
          || (type == Type.Identifier)
          || (type == Type.Variable))
      {
        m_text = m_text.ToLowerInvariant();
      }
    }

    public void TextToUpper(Type type)
    {
      if (IsKeywordCaseApplied(type)
          || (type == Type.Type)
          || (type == Type.Identifier)
          || (type == Type.Variable))
      {
        m_text = m_text.ToUpperInvariant();
      }
    }

    /// <summary>
    /// Sets only this direction. The matching SetPreviousTerminal call on the other token is a
    /// separate step.
    /// </summary>
    internal void SetNextTerminal(TerminalToken terminalToken)
    {
      NextTerminal = terminalToken;
    }

    internal void SetPreviousTerminal(TerminalToken terminalToken)
    {
      PreviousTerminal = terminalToken;
    }

    #region Internal Routine

    /// <summary>
    /// True only for Keyword when AllKeywordsSet2 has the bit at this symbol's index.
    /// </summary>
    bool IsKeywordCaseApplied(Type type)
    {
      return (type == Type.Keyword) && TokenNames.AllKeywordsSet2.GetBit(Symbol.Index);
    }

    bool IsTypeCaseApplied(Type type)
    {
      // Array.BinarySearch needs the GetAllTypes list sorted under the same case-insensitive
      // comparer.
      return ((type == Type.Type) && (Array.BinarySearch(TokenNames.GetAllTypes(), m_text, TokenNames.CaseInsensitiveComparer) >= 0));
    }

    void TextToCamelForIdentifier()
    {
      if (Symbol.Index == IdentifierSymbolIndex)
      {
        m_text = StringHelper.ConvertToCamelCase(m_text);
      }
    }

    void TextToCamelForKeyword(Type type)
    {
      // A keyword spelled as an identifier symbol is looked up by its text and takes the table's
      // spelling. Text not in the table is left as is.
      if (Symbol.Index == IdentifierSymbolIndex)
      {
        int index = Array.BinarySearch(TokenNames.GetCamelKeywordsAsIdentifier(), m_text, TokenNames.CaseInsensitiveComparer);
        if (index >= 0)
        {
          m_text = TokenNames.GetCamelKeywordsAsIdentifier()[index];
        }
      }
      else if (IsKeywordCaseApplied(type))
      {
        // Other keyword symbols take the table entry at their symbol index.
        m_text = TokenNames.GetCamelKeywordsAsTerminals()[Symbol.Index];
      }
    }

    void TextToCamelForType(Type type)
    {
      if (Symbol.Index == IdentifierSymbolIndex)
      {
        // A match takes the table's spelling; any other text goes through ConvertToCamelCase.
        int index = Array.BinarySearch(TokenNames.GetCamelTypes(), m_text, TokenNames.CaseInsensitiveComparer);
        if (index >= 0)
        {
          m_text = TokenNames.GetCamelTypes()[index];
        }
        else
        {
          m_text = StringHelper.ConvertToCamelCase(m_text);
        }
      }
      else if (IsTypeCaseApplied(type))
      {
        // A known type name under a non-identifier symbol reads its spelling from the keyword
        // terminal table by symbol index.
        m_text = TokenNames.GetCamelKeywordsAsTerminals()[Symbol.Index];
      }
    }

    void TextToCamelForVariable()
    {
      // Other symbols passed as Variable keep their text.
      if (Symbol.Index == VariableSymbolIndex)
      {
        m_text = StringHelper.ConvertToCamelCase(m_text);
      }
    }

    #endregion

    #region Enums and Constants

    /// <summary>
    /// These are compared with Symbol.Index to tell plain identifier and variable symbols from
    /// keywords used in their place.
    /// </summary>
    const int IdentifierSymbolIndex = 829;
    const int VariableSymbolIndex = 1570;

    /// <summary>
    /// Token db name types, to define correct case way.
    /// </summary>
    public enum Type
    {
      Keyword,

      Type,

      Identifier,

      /// <summary>
      /// Variable (@) type
      /// </summary>
      Variable,
    }

    #endregion
  }
}
