namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// Lists the possible states of the parser.
  /// </summary>
  /// <since>3.0.1</since>
  public enum ParserState
  {
    /// <summary>
    /// Token is read and being constructed.
    /// </summary>
    /// <since>3.0.1</since>
    TokenRead,

    /// <summary>
    /// White space is read.
    /// </summary>
    /// <since>3.0.1</since>
    WhiteSpaceRead,

    /// <summary>
    /// Comment line is read.
    /// </summary>
    /// <since>3.0.1</since>
    CommentLineRead,

    /// <summary>
    /// Block comment is read.
    /// </summary>
    /// <since>3.0.1</since>
    CommentBlockRead,

    /// <summary>
    /// Reduction is in process.
    /// </summary>
    /// <since>3.0.1</since>
    Reduction,

    /// <summary>
    /// Reduction is eliminated due to non-parsing case.
    /// </summary>
    /// <since>3.0.19</since>
    ReductionEliminated,

    /// <summary>
    /// Statement is read.
    /// </summary>
    /// <since>3.0.1</since>
    Statement,

    /// <summary>
    /// Accept action.
    /// </summary>
    /// <since>3.0.1</since>
    Accept,

    /// <summary>
    /// Lexical error occured during parsing process.
    /// </summary>
    /// <since>3.0.1</since>
    LexicalError,

    /// <summary>
    /// Syntax error occured during parsing process.
    /// </summary>
    /// <since>3.0.1</since>
    SyntaxError,

    /// <summary>
    /// Block comment syntax error.
    /// </summary>
    /// <since>3.0.1</since>
    BlockCommentError,

    /// <summary>
    /// Statement syntax error
    /// </summary>
    /// <since>3.0.1</since>
    StatementError,

    /// <summary>
    /// Internal error
    /// </summary>
    /// <since>3.0.20</since>
    InternalError
  }
}
