using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting;

internal class NullStatementCombiner : StatementCombiner
{
    public NullStatementCombiner(Parser parser)
        : base(parser)
    {
    }

    /// <summary>
    /// Passes each statement through unchanged, one event per parser statement, with no buffering.
    /// </summary>
    protected override void OnStatementActionHandler(ParserState action, Location location, NonterminalToken statementRoot, string errorStatement)
    {
        // Pass tokens to the next handler if statement wasn't created as a result of a syntax error.
        if (statementRoot != null)
            DoProcessStatement(statementRoot, null);
        else
            DoProcessStatement(null, errorStatement);
    }
}
