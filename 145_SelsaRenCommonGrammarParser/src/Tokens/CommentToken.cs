using SelsaRen.Common.GrammarParser.Garbages;

namespace SelsaRen.Common.GrammarParser.Tokens
{
  /// <summary>
  /// A line or block comment kept in the parse tree as a terminal.
  /// </summary>
  public class CommentToken : TerminalToken
  {
    #region constructors

    public CommentToken(Symbol symbol, string text, Location location, GarbageContainer precedingGarbage)
      : base(symbol, text, location, precedingGarbage)
    {
    }

    public CommentToken(Symbol symbol, string text, Location location, GarbageContainer precedingGarbage, GarbageContainer followingGarbage)
      : base(symbol, text, location, precedingGarbage, followingGarbage)
    {
    }

    #endregion

    #region properties

    /// <summary>
    /// True for a block comment (/* ... */)
    /// </summary>
    public bool IsBlock
    {
      get
      {
        return Symbol.SymbolType == SymbolType.CommentBlock;
      }
    }

    /// <summary>
    /// True for a line comment (-- ...), false for a block comment (/* ... */)
    /// </summary>
    public bool IsSingleline
    {
      get
      {
        return Symbol.SymbolType == SymbolType.CommentLine;
      }
    }

    #endregion

    /// <summary>
    /// Same as the terminal's clone, keeping the comment type
    /// </summary>
    public override object Clone()
    {
      return !IsLastToken
        ? new CommentToken(Symbol, Text, Location, (GarbageContainer)PrecedingGarbage.Clone())
        : new CommentToken(Symbol, Text, Location, (GarbageContainer)PrecedingGarbage.Clone(), (GarbageContainer)FollowingGarbage.Clone());
    }
  }
}
