/*
 * Reports a drop signature statement whose name child has more than four parts. For example, a
 * five-part name gets an error stating that 3 prefixes are allowed. A missing name child, or one
 * with four parts or fewer, produces nothing.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DropStatement
{
  internal class DropSignatureStatementChecker : Checker
  {
    protected override void Check(Token token, CheckerContext context)
    {
      if (token == null)
        throw new ArgumentNullException(nameof (token));
      if (context == null)
        throw new ArgumentNullException(nameof (context));
      Token nameToken = token.AsNonterminal.FindTokenNonRecursive(2398);
      if (nameToken == null || ParsedTreeHelper.GetObjectNamePartCount(nameToken) <= 4)
        return;
      context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTNAMECONTAINTMOREPART, ParsedTreeHelper.GetLongObjectName(nameToken), 3, nameToken));
    }
  }
}
