/*
 * Callback for a statement event, with its root nonterminal token and any error text.
 */
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.GrammarParser
{
    public delegate void StatementActionHandler(ParserState action, Location location,
        NonterminalToken statementRoot, string errorStatement);
}
