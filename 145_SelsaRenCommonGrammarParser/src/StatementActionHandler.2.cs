using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// This method is called by statement action.
  /// </summary>
  /// <param name="action">State (statemetn) of the tokenizer or parser.</param>
  /// <param name="location">Location of the token.</param>
  /// <param name="statementRoot">Root of the statement.</param>
  /// <param name="errorStatement">Error statement, if any.</param>
  /// <since>3.0.1</since>
  public delegate void StatementActionHandler(ParserState action, Location location, NonterminalToken statementRoot, string errorStatement);
}
