/*
 * Callback for a token event with its location, symbol and text.
 */
namespace SelsaRen.Common.GrammarParser
{
    public delegate void TokenActionHandler(ParserState action, Location location,
        Symbol tokenSymbol, string tokenText);
}
