/*
 * Reports one syntax error for a search property list statement. The node must have a 51 child and
 * its 40 child must be a terminal token; otherwise nothing is checked. Only the first 2563 entry
 * under the 2564 node is inspected, and the error is raised if a 1181 token appears anywhere
 * inside it.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.CreateAlterStatements
{
  internal class AlterSearchPropertyList : Checker
  {
    protected override void Check(Token token, CheckerContext context)
    {
      if (token == null)
        throw new ArgumentNullException(nameof (token));
      if (context == null)
        throw new ArgumentNullException(nameof (context));
      NonterminalToken asNonterminal = token.AsNonterminal;
      if (asNonterminal.FindTokenNonRecursive(51) == null || !(asNonterminal.FindTokenNonRecursive(40) is TerminalToken))
        return;
      List<Token> propertyTokens = (asNonterminal.FindTokenNonRecursive(2564) as NonterminalToken)?.FindTokensNonRecursive(2563);
      NonterminalToken propertyToken = propertyTokens == null ? null : propertyTokens[0].AsNonterminal;
      Token token1 = propertyToken?.FindToken(1181);
      if (token1 == null)
        return;
      // The message carries the entry's first non-comment text, but the error is positioned at the
      // nested 1181 token.
      context.Highlighter.AddError(new SyntaxError(Resource.INCORRECT_SYNTAX_SEARCH_PROPERT_LIST, propertyToken.FirstTokenNonComment.Text, token1));
    }
  }
}
