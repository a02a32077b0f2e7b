/*
 * Callback signature for reporting a parser error with its state and span.
 */
namespace SelsaRen.Common.GrammarParser
{
    public delegate void ErrorActionHandler(ParserState action,
        LRState currentState, Location startLocation, Location endLocation,
        string errorMessage);
}
