using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// This method is called by token action.
  /// </summary>
  /// <param name="action">State of the parser.</param>
  /// <param name="location">Location of the token.</param>
  /// <param name="tokenSymbol">Symbol of the token.</param>
  /// <param name="tokenText">Text of the token.</param>
  /// <since>3.0.1</since>
  public delegate void TokenActionHandler(ParserState action, Location location, Symbol tokenSymbol, string tokenText);
}
