/*
 * Subscribes to a parser's statement events when constructed, and lets each subclass decide what
 * to pass on for each event. Results go to ProcessStatement listeners through DoProcessStatement.
 * Finish must be called to unsubscribe, and a subclass may override it to flush held statements
 * before the base unsubscribes.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Formatting;

/// <summary>
/// Base class for combining statements
/// </summary>
internal abstract class StatementCombiner
{
    public delegate void ProcessStatementHandler(NonterminalToken statementRoot, string errorStatement);

    readonly Parser parser;

    public event ProcessStatementHandler ProcessStatement;

    protected StatementCombiner(Parser parser)
    {
        this.parser = parser;
        parser.StatementAction += OnStatementActionHandler;
    }

    public virtual void Finish()
    {
        parser.StatementAction -= OnStatementActionHandler;
    }

    protected void DoProcessStatement(NonterminalToken statementRoot, string errorStatement)
    {
        // With no subscribers, the statement is dropped silently.
        if (ProcessStatement != null)
            ProcessStatement(statementRoot, errorStatement);
    }

    protected abstract void OnStatementActionHandler(ParserState action, Location location, NonterminalToken statementRoot, string errorStatement);
}
