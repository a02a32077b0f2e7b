/*
 * Checks that a DATEADD call's first argument is a known datepart name. The call's name child must
 * match "DATEADD" ignoring case, and the call must have exactly three 2209 arguments; otherwise
 * the checker stays silent. The first argument is then compared against the base datepart list.
 * Servers at Sql2008 or later also accept the extra list. Any name found in neither list gets one
 * error.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DateAddFunction
{
  internal class DateAddFunctionChecker : Checker
  {
    /// <summary>
    /// Datepart spellings accepted for every server version. A full name and its abbreviations sit
    /// together, for example "year", "yy" and "yyyy".
    /// </summary>
    private static readonly string[] s_datePartValues = new string[31]
    {
      "year",
      "yy",
      "yyyy",
      "quarter",
      "qq",
      "q",
      "month",
      "mm",
      "m",
      "dayofyear",
      "dy",
      "y",
      "day",
      "dd",
      "d",
      "week",
      "wk",
      "ww",
      "weekday",
      "dw",
      "w",
      "hour",
      "hh",
      "minute",
      "mi",
      "n",
      "second",
      "ss",
      "s",
      "millisecond",
      "ms"
    };
    /// <summary>
    /// Extra datepart spellings accepted only when MetadataHelper.ServerVersion is at least
    /// Sql2008.
    /// </summary>
    private static readonly string[] s_datePartValues2008 = new string[4]
    {
      "microsecond",
      "mcs",
      "nanosecond",
      "ns"
    };
    private const int ARGUMENTS_NUMBER = 3;
    private const int DATEPART_INDEX = 0;
    private const string FUNCTION_NAME = "DATEADD";

    protected override void Check(Token token, CheckerContext context)
    {
      if (token == null)
        throw new ArgumentNullException(nameof (token));
      if (context == null)
        throw new ArgumentNullException(nameof (context));
      Token nameToken = token.AsNonterminal.FindTokenNonRecursive(2398);
      if (nameToken == null || !string.Equals(ObjectName.GetObjectName(nameToken).Name, FUNCTION_NAME, StringComparison.OrdinalIgnoreCase))
        return;
      List<Token> arguments = token.AsNonterminal.FindTokens(new int[1]
      {
        2209
      }, (int[]) null, new int[1]{ 1650 });
      // A call with any other argument count is not reported by this checker.
      if (arguments.Count != ARGUMENTS_NUMBER)
        return;
      DateAddFunctionChecker.CheckDatePartArgument(arguments[DATEPART_INDEX], context);
    }

    private static void CheckDatePartArgument(Token argument, CheckerContext context)
    {
      string name = ObjectName.GetObjectName(argument).Name;
      if (DateAddFunctionChecker.IsValidDatePartValue(name, context.MetadataHelper))
        return;
      context.Highlighter.AddError(new SyntaxError(Resource.ERRORFUNCTIONARGUMENTFORMAT, name, FUNCTION_NAME, argument));
    }

    /// <summary>
    /// Matching goes through MetadataHelper.EqualsString, so its comparison rules, not ordinal
    /// equality, decide what counts as a match.
    /// </summary>
    private static bool FindString(string itemToFind, IEnumerable<string> items, MetadataHelper metadataHelper)
    {
      foreach (string str in items)
      {
        if (metadataHelper.EqualsString(str, itemToFind))
          return true;
      }
      return false;
    }

    private static bool IsValidDatePartValue(string value, MetadataHelper metadataHelper)
    {
      // Parsed as (version check && extra list) || base list. For example, "mcs" on a server older
      // than Sql2008 skips the extra list, misses the base list and is reported, while "yy" passes
      // on any version.
      return metadataHelper.ServerVersion >= ServerVersion.Sql2008 && DateAddFunctionChecker.FindString(value, DateAddFunctionChecker.s_datePartValues2008, metadataHelper) || DateAddFunctionChecker.FindString(value, DateAddFunctionChecker.s_datePartValues, metadataHelper);
    }
  }
}
