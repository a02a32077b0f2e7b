/*
 * Limits the number of name parts in a drop event notification statement. The notification name
 * may have at most three parts, and each name in the 2402 list only one. The integer passed with
 * each error is the allowed prefix count: 2 for the notification name, 0 for list entries. Both
 * checks run independently, so one statement can produce several errors.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DropStatement
{
  internal class DropEventNotificationChecker : Checker
  {
    protected override void Check(Token token, CheckerContext context)
    {
      if (token == null)
        throw new ArgumentNullException(nameof (token));
      if (context == null)
        throw new ArgumentNullException(nameof (context));
      NonterminalToken asNonterminal = token.AsNonterminal;
      Token notificationNameToken = asNonterminal.FindTokenNonRecursive(2398);
      // For example, a four-part notification name exceeds 3 and is reported with 2 allowed
      // prefixes.
      if (notificationNameToken != null && ParsedTreeHelper.GetObjectNamePartCount(notificationNameToken) > 3)
        context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTNAMECONTAINTMOREPART, ParsedTreeHelper.GetLongObjectName(notificationNameToken), 2, notificationNameToken));
      Token objectNameListToken = asNonterminal.FindTokenNonRecursive(2402);
      if (objectNameListToken == null)
        return;
      foreach (Token objectNameToken in objectNameListToken.AsNonterminal.FindTokens(new int[1]
      {
        2398
      }, new int[1]{ 2402 }, (int[]) null))
      {
        if (ParsedTreeHelper.GetObjectNamePartCount(objectNameToken) > 1)
          context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTNAMECONTAINTMOREPART, ParsedTreeHelper.GetLongObjectName(objectNameToken), 0, objectNameToken));
      }
    }
  }
}
