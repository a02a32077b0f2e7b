namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// Lists the possible (lexical) types of the results symbols parsing.
  /// </summary>
  /// <since>3.0.0</since>
  public enum SymbolType
  {
    /// <summary>
    /// Nonterminal symbol.
    /// </summary>
    /// <since>3.0.1</since>
    Nonterminal,

    /// <summary>
    /// Terminal symbol.
    /// </summary>
    /// <since>3.0.1</since>
    Terminal,

    /// <summary>
    /// White space symbol.
    /// </summary>
    /// <since>3.0.1</since>
    WhiteSpace,

    /// <summary>
    /// End symbol.
    /// </summary>
    /// <since>3.0.1</since>
    End,

    /// <summary>
    /// Comment block open symbol.
    /// </summary>
    /// <since>3.0.1</since>
    CommentBlock,

    /// <summary>
    /// Comment block close symbol.
    /// </summary>
    /// <since>3.0.1</since>
    CommentEnd,

    /// <summary>
    /// Comment line symbol.
    /// </summary>
    /// <since>3.0.1</since>
    CommentLine,

    /// <summary>
    /// Error symbol.
    /// </summary>
    /// <since>3.0.1</since>
    Error
  }
}
