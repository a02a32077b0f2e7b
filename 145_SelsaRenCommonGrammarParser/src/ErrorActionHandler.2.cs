using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// This method is called by error action.
  /// </summary>
  /// <param name="action">State (error) of the tokenizer or parser.</param>
  /// <param name="currentState">State of the parser.</param>
  /// <param name="startLocation">Location of the error start.</param>
  /// <param name="endLocation">Location of the error end.</param>
  /// <param name="errorMessage">Error message.</param>
  /// <since>3.0.1</since>
  public delegate void ErrorActionHandler(ParserState action, LRState currentState, Location startLocation, Location endLocation, string errorMessage);
}
