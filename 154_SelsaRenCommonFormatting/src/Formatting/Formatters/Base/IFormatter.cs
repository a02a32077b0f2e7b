/*
 * Declares a formatter that takes a token and a formatting context through Format and RunFormat.
 */
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Base
{
  internal interface IFormatter
  {
    void Format(Token token, FormattingContext formattingContext);

    void RunFormat(Token token, FormattingContext formattingContext);
  }
}
