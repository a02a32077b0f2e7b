/*
 * Reports a conflict between a cursor's declared options and the FOR clause of its select
 * statement. Nothing is checked unless the statement has a 2013 options child, a 2568 select and a
 * 2242 FOR clause on that select. A FOR clause with a 1213 child is tested against the read-only
 * conflict lists, and one with a 1543 child against optionsForNotUpdate. At most one error is
 * added per statement.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DeclareStatement
{
  internal class DeclareCursorChecker : Checker
  {
    /// <summary>
    /// Options that conflict with a 1213 FOR clause; the error for these is placed on the FOR
    /// clause.
    /// </summary>
    private static readonly int[] optionsForNotReadOnly = new int[2]
    {
      1331,
      1104
    };
    /// <summary>
    /// Options that conflict with a 1543 FOR clause. Symbol 1215 is also checked separately in the
    /// 1213 branch.
    /// </summary>
    private static readonly int[] optionsForNotUpdate = new int[3]
    {
      1215,
      1437,
      718
    };

    protected override void Check(Token token, CheckerContext context)
    {
      if (token == null)
        throw new ArgumentNullException(nameof (token));
      if (context == null)
        throw new ArgumentNullException(nameof (context));
      Token cursorOptions = token.AsNonterminal.FindTokenNonRecursive(2013);
      Token selectStatement = token.AsNonterminal.FindToken(new int[1]
      {
        2568
      }, new int[2]{ 2741, 2740 }, (int[]) null);
      if (selectStatement == null)
        return;
      Token forClause = selectStatement.AsNonterminal.FindTokenNonRecursive(2242);
      if (cursorOptions == null || forClause == null)
        return;
      if (forClause.AsNonterminal.FindTokenNonRecursive(1213) != null)
      {
        List<Token> tokens = cursorOptions.AsNonterminal.FindTokens(DeclareCursorChecker.optionsForNotReadOnly, new int[1]
        {
          2013
        }, new int[0]);
        // Only the first conflicting option found is named in the message, and the return skips
        // the separate 1215 check.
        if (tokens.Count > 0)
        {
          context.Highlighter.AddError(new SyntaxError(Resource.ERRORCURSOROPTION, tokens[0].Symbol.Name, "FOR READ ONLY", forClause));
          return;
        }
        // 1215 gets its own message, ERRORCURSOROPTIONREADONLY, and the error sits on the option
        // token rather than the FOR clause.
        Token conflictingOption = cursorOptions.AsNonterminal.FindToken(new int[1]
        {
          1215
        }, new int[1]{ 2013 }, new int[0]);
        if (conflictingOption != null)
        {
          context.Highlighter.AddError(new SyntaxError(Resource.ERRORCURSOROPTIONREADONLY, conflictingOption.Symbol.Name, "FOR READ ONLY", conflictingOption));
          return;
        }
      }
      else
      {
        if (forClause.AsNonterminal.FindTokenNonRecursive(1543) == null)
          return;
        List<Token> tokens = cursorOptions.AsNonterminal.FindTokens(DeclareCursorChecker.optionsForNotUpdate, new int[1]
        {
          2013
        }, new int[0]);
        if (tokens.Count <= 0)
          return;
        context.Highlighter.AddError(new SyntaxError(Resource.ERRORCURSOROPTION, tokens[0].Symbol.Name, "FOR UPDATE", forClause));
      }
    }
  }
}
