using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Formatting;

/// <summary>
/// Statement combiner which combines statements separated by semicolons into one single statement
/// </summary>
internal class SemicolonsStatementCombiner : StatementCombiner
{
    #region Fields

    /// <summary>
    /// Currently processed statement
    /// </summary>
    NonterminalToken currentStatement;
    /// <summary>
    /// Previously processed statement
    /// </summary>
    NonterminalToken previousStatement;

    #endregion


    public SemicolonsStatementCombiner(Parser parser)
        : base(parser)
    {
    }

    /// <summary>
    /// Flushes any statements still buffered before unsubscribing; without this the last statement
    /// is never reported.
    /// </summary>
    public override void Finish()
    {
        ProcessCurrentStatement();
        base.Finish();
    }

    protected override void OnStatementActionHandler(ParserState action, Location location, NonterminalToken statementRoot, string errorStatement)
    {
        // Pass tokens to the next handler if statement wasn't created as a result of a syntax error.
        if (statementRoot != null)
            AppendToCurrentStatement(statementRoot);
        else
        {
            // Buffered statements are sent first so the events keep source order before the failed
            // text.
            ProcessCurrentStatement();
            DoProcessStatement(null, errorStatement);
        }
    }

    static NonterminalToken CombineStatements(NonterminalToken first, NonterminalToken second)
    {
        if (first == null)
            return second;

        //
        // Unlink remaining garbage from original last token
        //
        TerminalToken oldLastToken = first.RightmostTerminal;

        var tokens = new SimpleArray<Token>(first.Tokens.Length + second.Tokens.Length);

        tokens.Add(first.Tokens);
        tokens.Add(second.Tokens);

        ParsedTreeHelper.ReplaceTokens(first, tokens);

        //
        // Link remaining garbage to new last token
        //
        TerminalToken lastToken = first.RightmostTerminal;
        // Resets only when the last token really changed, so garbage is never cleared from the
        // token that still ends the statement.
        if (oldLastToken != null && oldLastToken.IsLastToken && oldLastToken != lastToken)
            oldLastToken.ResetFollowingGarbage();

        // The result is first, changed in place, not a new node.
        return first;
    }

    static bool IsStatementTerminator(NonterminalToken token)
    {
        TerminalToken leftTerminal = token.LeftmostTerminalNonComment;
        TerminalToken rightTerminal = token.RightmostTerminalNonComment;
        // A terminator is a statement made of one terminal of symbol index 25, comments ignored.
        return leftTerminal == rightTerminal && leftTerminal.Symbol.Index == 25;
    }

    /// <summary>
    /// A terminator is joined onto the statement before it. A real statement ends the buffer: it is
    /// held as previous until the next real statement or a flush, so terminators that follow it can
    /// still be appended.
    /// </summary>
    void AppendToCurrentStatement(NonterminalToken statement)
    {
        // A terminator joins any terminators still pending in currentStatement.
        if (IsStatementTerminator(statement))
            currentStatement = CombineStatements(currentStatement, statement);
        else
        {
            ProcessCurrentStatement();
            previousStatement = statement;
        }
    }

    void ProcessCurrentStatement()
    {
        if (currentStatement != null)
        {
            // Pending terminators are attached to the held statement before it is sent, or sent
            // alone when none is held.
            previousStatement = CombineStatements(previousStatement, currentStatement);
            currentStatement = null;
        }

        ProcessPreviousStatement();
    }

    void ProcessPreviousStatement()
    {
        if (previousStatement != null)
        {
            DoProcessStatement(previousStatement, null);
            previousStatement = null;
        }
    }
}
