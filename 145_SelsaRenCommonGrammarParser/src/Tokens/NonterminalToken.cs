using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Garbages;

namespace SelsaRen.Common.GrammarParser.Tokens
{
  /// <summary>
  /// Parse tree node made by a reduction: holds the child tokens of the rule, comments included.
  /// Text and garbage come from the terminals below it; parents, child indexes and the terminal
  /// chain are set by <see cref="TokenHelper.Bind"/>.
  /// </summary>
  public class NonterminalToken : Token
  {
    #region fields

    private readonly SimpleArray<Token> m_tokens = new SimpleArray<Token>();

    #endregion

    #region constructors

    public NonterminalToken(Symbol symbol)
      : base(symbol)
    {
    }

    public NonterminalToken(Symbol symbol, SimpleArray<Token> tokens)
      : this(symbol, tokens, false)
    {
    }

    /// <summary>
    /// With isClone each child is cloned; otherwise the children themselves are taken.
    /// </summary>
    public NonterminalToken(Symbol symbol, SimpleArray<Token> tokens, bool isClone)
      : base(symbol)
    {
      if (isClone)
      {
        m_tokens.Clear(tokens.Length);
        for (int i = 0; i < tokens.Length; i++)
        {
          m_tokens.Add((Token)tokens[i].Clone());
        }
      }
      else
      {
        m_tokens.Initialize(tokens);
      }
    }

    #endregion

    #region Token members

    /// <summary>
    /// Following garbage of the rightmost terminal; null when the node holds no terminal.
    /// </summary>
    public override GarbageContainer FollowingGarbage
    {
      get
      {
        TerminalToken terminal = RightmostTerminal;
        return terminal != null ? terminal.FollowingGarbage : null;
      }
    }

    /// <summary>
    /// Location of the leftmost terminal; null when the node holds no terminal.
    /// </summary>
    public override Location Location
    {
      get
      {
        TerminalToken terminal = LeftmostTerminal;
        return terminal != null ? terminal.Location : null;
      }
    }

    /// <summary>
    /// Preceding garbage of the leftmost terminal; null when the node holds no terminal.
    /// </summary>
    public override GarbageContainer PrecedingGarbage
    {
      get
      {
        TerminalToken terminal = LeftmostTerminal;
        return terminal != null ? terminal.PrecedingGarbage : null;
      }
    }

    /// <summary>
    /// Source text from the first terminal to the last one, with the garbage between them but
    /// not the garbage before the first or after the last
    /// </summary>
    public override string Text
    {
      get
      {
        var stringBuilder = new StringBuilder();
        List<TerminalToken> terminals = FindTerminals();

        for (int i = 0; i < terminals.Count; i++)
        {
          if (i > 0)
          {
            stringBuilder.Append(terminals[i].PrecedingGarbage.Text);
          }

          stringBuilder.Append(terminals[i].Text);
        }

        return stringBuilder.ToString();
      }
    }

    /// <summary>
    /// Texts of the terminals that aren't comments, without any garbage
    /// </summary>
    public override string TextNonGarbageNonComment
    {
      get
      {
        var stringBuilder = new StringBuilder();

        foreach (TerminalToken terminal in FindTerminals())
        {
          if (!terminal.IsComment)
          {
            stringBuilder.Append(terminal.Text);
          }
        }

        return stringBuilder.ToString();
      }
    }

    /// <summary>
    /// Texts with garbage of all the children, so the source is rebuilt as written
    /// </summary>
    public override string TextWithGarbage
    {
      get
      {
        var stringBuilder = new StringBuilder();

        for (int i = 0; i < m_tokens.Length; i++)
        {
          stringBuilder.Append(m_tokens[i].TextWithGarbage);
        }

        return stringBuilder.ToString();
      }
    }

    /// <summary>
    /// Same as TextWithGarbage with the comments and the garbage before them left out
    /// </summary>
    public override string TextWithGarbageNonComment
    {
      get
      {
        var stringBuilder = new StringBuilder();

        foreach (TerminalToken terminal in FindTerminals())
        {
          if (!terminal.IsComment)
          {
            stringBuilder.Append(terminal.TextWithGarbage);
          }
        }

        return stringBuilder.ToString();
      }
    }

    /// <summary>
    /// Clones the whole subtree; the clone is not bound until it is placed in a tree
    /// </summary>
    public override object Clone()
    {
      return new NonterminalToken(Symbol, m_tokens, true) { Rule = Rule };
    }

    #endregion

    #region properties

    /// <summary>
    /// The token typed as its base class
    /// </summary>
    public Token AsToken
    {
      get
      {
        return this;
      }
    }

    /// <summary>
    /// True when the node has no children
    /// </summary>
    public bool Empty
    {
      get
      {
        return m_tokens.Length == 0;
      }
    }

    /// <summary>
    /// First child that isn't a comment, or null
    /// </summary>
    public Token FirstTokenNonComment
    {
      get
      {
        for (int i = 0; i < m_tokens.Length; i++)
        {
          if (!m_tokens[i].IsComment)
          {
            return m_tokens[i];
          }
        }

        return null;
      }
    }

    /// <summary>
    /// Last child that isn't a comment, or null
    /// </summary>
    public Token LastTokenNonComment
    {
      get
      {
        for (int i = m_tokens.Length - 1; i >= 0; i--)
        {
          if (!m_tokens[i].IsComment)
          {
            return m_tokens[i];
          }
        }

        return null;
      }
    }

    /// <summary>
    /// First terminal of the subtree, comments included; kept once found until the binding is
    /// cleared
    /// </summary>
    public TerminalToken LeftmostTerminal
    {
      get
      {
        if (InternalLeftmostTerminal == null)
        {
          InternalLeftmostTerminal = TokenHelper.FindTerminal(this, LocationType.Start);
        }

        return InternalLeftmostTerminal;
      }
    }

    /// <summary>
    /// First terminal of the subtree that isn't a comment
    /// </summary>
    public TerminalToken LeftmostTerminalNonComment
    {
      get
      {
        foreach (TerminalToken terminal in FindTerminals())
        {
          if (!terminal.IsComment)
          {
            return terminal;
          }
        }

        return null;
      }
    }

    /// <summary>
    /// Last terminal of the subtree, comments included; kept once found until the binding is
    /// cleared
    /// </summary>
    public TerminalToken RightmostTerminal
    {
      get
      {
        if (InternalRightmostTerminal == null)
        {
          InternalRightmostTerminal = TokenHelper.FindTerminal(this, LocationType.Rightmost);
        }

        return InternalRightmostTerminal;
      }
    }

    /// <summary>
    /// Last terminal of the subtree that isn't a comment
    /// </summary>
    public TerminalToken RightmostTerminalNonComment
    {
      get
      {
        List<TerminalToken> terminals = FindTerminals();
        for (int i = terminals.Count - 1; i >= 0; i--)
        {
          if (!terminals[i].IsComment)
          {
            return terminals[i];
          }
        }

        return null;
      }
    }

    /// <summary>
    /// Rule that made the node; null for nodes built outside the parser
    /// </summary>
    public Rule Rule { get; set; }

    /// <summary>
    /// Rule written as "&lt;nonterminal&gt; ::= symbols"; empty when the node has no rule
    /// </summary>
    public string RuleText
    {
      get
      {
        return Rule != null ? Rule.ToString() : string.Empty;
      }
    }

    /// <summary>
    /// Children in source order
    /// </summary>
    public SimpleArray<Token> Tokens
    {
      get
      {
        return m_tokens;
      }
    }

    internal TerminalToken InternalLeftmostTerminal { get; set; }

    internal TerminalToken InternalRightmostTerminal { get; set; }

    #endregion

    /// <summary>
    /// Sets parents and child indexes in the subtree and links its terminals between the two
    /// given ones
    /// </summary>
    public void Bind(TerminalToken leftTerminalToken, TerminalToken rightTerminalToken)
    {
      TokenHelper.Bind(this, leftTerminalToken, rightTerminalToken);
    }

    /// <summary>
    /// Forgets the leftmost and rightmost terminals of this node and its ancestors
    /// </summary>
    public void ClearMostBinding()
    {
      TokenHelper.ClearMostBinding(this);
    }

    /// <summary>
    /// Index of the first child with the symbol, or -1
    /// </summary>
    public int FindIndexBySymbolId(int symbolId)
    {
      for (int i = 0; i < m_tokens.Length; i++)
      {
        if (m_tokens[i].Symbol.Index == symbolId)
        {
          return i;
        }
      }

      return -1;
    }

    /// <summary>
    /// Indexes of all the children with the symbol
    /// </summary>
    public int[] FindIndexesBySymbolId(int symbolId)
    {
      var indexes = new List<int>();
      for (int i = 0; i < m_tokens.Length; i++)
      {
        if (m_tokens[i].Symbol.Index == symbolId)
        {
          indexes.Add(i);
        }
      }

      return indexes.ToArray();
    }

    /// <summary>
    /// All terminals of the subtree, comments included, left to right
    /// </summary>
    public List<TerminalToken> FindTerminals()
    {
      return TokenHelper.FindTerminals(this, null, null, true);
    }

    /// <summary>
    /// First token of the subtree, in depth-first order, with one of the symbols; null if none
    /// </summary>
    public Token FindToken(params int[] symbolIds)
    {
      return FirstOrNull(TokenHelper.FindTokens(this, symbolIds, true, null, null, false, true));
    }

    /// <summary>
    /// As FindToken(symbolIds), entering only nonterminals in enterIds (all when null) and none
    /// in notEnterIds
    /// </summary>
    public Token FindToken(int[] symbolIds, int[] enterIds, params int[] notEnterIds)
    {
      return FirstOrNull(TokenHelper.FindTokens(this, symbolIds, true, enterIds, notEnterIds, false, true));
    }

    /// <summary>
    /// As FindToken(symbolIds, enterIds, notEnterIds) for one symbol
    /// </summary>
    public Token FindToken(int symbolId, int[] notEnterIds, int[] enterIds)
    {
      return FindToken(new[] { symbolId }, enterIds, notEnterIds);
    }

    /// <summary>
    /// As FindToken(symbolIds), entering no nonterminal in notEnterIds
    /// </summary>
    public Token FindToken(int[] symbolIds, int[] notEnterIds)
    {
      return FindToken(symbolIds, null, notEnterIds);
    }

    /// <summary>
    /// First token of the subtree, in depth-first order, whose symbol is in the set; null if none
    /// </summary>
    public Token FindToken(BitSet symbolIds)
    {
      return FirstOrNull(TokenHelper.FindTokens(this, symbolIds, true, null, null, true));
    }

    /// <summary>
    /// First child with one of the symbols; null if none
    /// </summary>
    public Token FindTokenNonRecursive(params int[] symbolIds)
    {
      return FirstOrNull(TokenHelper.FindTokens(this, symbolIds, false, null, null, false, true));
    }

    /// <summary>
    /// All tokens of the subtree with one of the symbols, in depth-first order
    /// </summary>
    public List<Token> FindTokens(params int[] symbolIds)
    {
      return TokenHelper.FindTokens(this, symbolIds, true, null, null, false, false);
    }

    /// <summary>
    /// As FindTokens(symbolIds), entering only nonterminals in enterIds (all when null) and none
    /// in notEnterIds
    /// </summary>
    public List<Token> FindTokens(int[] symbolIds, int[] enterIds, params int[] notEnterIds)
    {
      return TokenHelper.FindTokens(this, symbolIds, true, enterIds, notEnterIds, false, false);
    }

    /// <summary>
    /// As FindTokens(symbolIds, enterIds, notEnterIds) for one symbol
    /// </summary>
    public List<Token> FindTokens(int symbolId, int[] notEnterIds, int[] enterIds)
    {
      return FindTokens(new[] { symbolId }, enterIds, notEnterIds);
    }

    /// <summary>
    /// As FindTokens(symbolIds, enterIds, notEnterIds) for one symbol and one symbol not entered
    /// </summary>
    public List<Token> FindTokens(int symbolId, int[] enterIds, int notEnterId)
    {
      return FindTokens(new[] { symbolId }, enterIds, new[] { notEnterId });
    }

    /// <summary>
    /// As FindTokens(symbolIds), entering no nonterminal in notEnterIds
    /// </summary>
    public List<Token> FindTokens(int[] symbolIds, int[] notEnterIds)
    {
      return FindTokens(symbolIds, null, notEnterIds);
    }

    /// <summary>
    /// All tokens of the subtree whose symbol is in the set, in depth-first order
    /// </summary>
    public List<Token> FindTokens(BitSet symbolIds)
    {
      return TokenHelper.FindTokens(this, symbolIds, true, null, null, false);
    }

    /// <summary>
    /// As FindTokens(symbolIds), entering only nonterminals in enterIds (all when null) and none
    /// in notEnterIds
    /// </summary>
    public List<Token> FindTokens(BitSet symbolIds, BitSet enterIds, BitSet notEnterIds)
    {
      return TokenHelper.FindTokens(this, symbolIds, true, enterIds, notEnterIds, false);
    }

    /// <summary>
    /// All children with one of the symbols
    /// </summary>
    public List<Token> FindTokensNonRecursive(params int[] symbolIds)
    {
      return TokenHelper.FindTokens(this, symbolIds, false, null, null, false, false);
    }

    /// <summary>
    /// Puts newToken before or after the child oldToken and binds the node again
    /// </summary>
    public void InsertToken(Token oldToken, Token newToken, bool insertAfter)
    {
      var tokens = new SimpleArray<Token>(m_tokens.Length + 1);
      for (int i = 0; i < m_tokens.Length; i++)
      {
        if (m_tokens[i] == oldToken && !insertAfter)
        {
          tokens.Add(newToken);
        }

        tokens.Add(m_tokens[i]);

        if (m_tokens[i] == oldToken && insertAfter)
        {
          tokens.Add(newToken);
        }
      }

      ReplaceTokens(tokens);
    }

    /// <summary>
    /// Takes the child out and binds the node again. With keepPrecedingGarbage the whitespace
    /// before the child goes to the terminal that follows it.
    /// </summary>
    public void RemoveToken(Token token, bool keepPrecedingGarbage)
    {
      TerminalToken previousTerminal = TokenHelper.CalculatePreviousTerminal(token);
      TerminalToken nextTerminal = TokenHelper.CalculateNextTerminal(token);
      TerminalToken rightmostTerminal = TokenHelper.CalculateRightmostTerminal(token);

      if (keepPrecedingGarbage && token.PrecedingGarbage != null && nextTerminal != null)
      {
        nextTerminal.PrecedingGarbage.Initialize(token.PrecedingGarbageText + nextTerminal.PrecedingGarbageText);
      }

      // The last terminal of the tree owns the trailing garbage; the one before it takes it over.
      if (rightmostTerminal != null && rightmostTerminal.IsLastToken && previousTerminal != null)
      {
        previousTerminal.SetFollowingGarbage(rightmostTerminal.FollowingGarbage);
      }

      var tokens = new SimpleArray<Token>(m_tokens.Length);
      for (int i = 0; i < m_tokens.Length; i++)
      {
        if (m_tokens[i] != token)
        {
          tokens.Add(m_tokens[i]);
        }
      }

      ReplaceTokens(tokens);

      token.Parent = null;
      token.ChildIndex = -1;
    }

    /// <summary>
    /// Puts newToken in the place of the child oldToken and binds the node again
    /// </summary>
    public void ReplaceToken(Token oldToken, Token newToken)
    {
      var tokens = new SimpleArray<Token>(m_tokens.Length);
      for (int i = 0; i < m_tokens.Length; i++)
      {
        tokens.Add(m_tokens[i] == oldToken ? newToken : m_tokens[i]);
      }

      ReplaceTokens(tokens);

      if (oldToken != newToken)
      {
        oldToken.Parent = null;
        oldToken.ChildIndex = -1;
      }
    }

    /// <summary>
    /// Sets new children and binds the node again between the terminals around it
    /// </summary>
    public void ReplaceTokens(SimpleArray<Token> newTokens)
    {
      TerminalToken leftTerminal = TokenHelper.CalculatePreviousTerminal(this);
      TerminalToken rightTerminal = TokenHelper.CalculateNextTerminal(this);

      m_tokens.Initialize(newTokens);

      ClearMostBinding();
      Bind(leftTerminal, rightTerminal);
    }

    #region Internal Routine

    static Token FirstOrNull(List<Token> tokens)
    {
      return tokens.Count > 0 ? tokens[0] : null;
    }

    #endregion
  }
}
