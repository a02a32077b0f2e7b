using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// This method is called by reduction action.
  /// </summary>
  /// <param name="action">State of the reduction (reduced or eliminated).</param>
  /// <param name="location">Location of the token.</param>
  /// <param name="rule">Rule.</param>
  /// <since>4.0.0</since>
  public delegate void ReductionActionHandler(ParserState action, Location location, Rule rule);
}
