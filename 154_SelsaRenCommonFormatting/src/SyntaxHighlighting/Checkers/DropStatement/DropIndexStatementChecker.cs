/*
 * Validates the object names in each 2149 index clause of a drop index statement. It also queues a
 * metadata check that the index exists. The rules depend on whether a clause holds one name or two
 * 2398 names. In each case the integer passed with a "too many parts" error is the number of
 * prefixes allowed.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DropStatement
{
  internal class DropIndexStatementChecker : Checker
  {
    protected override void Check(Token token, CheckerContext context)
    {
      if (token == null)
        throw new ArgumentNullException(nameof (token));
      if (context == null)
        throw new ArgumentNullException(nameof (context));
      foreach (Token indexClause in token.AsNonterminal.FindTokens(new int[1]
      {
        2149
      }, new int[1]{ 2150 }, (int[]) null))
      {
        List<Token> nameTokens = indexClause.AsNonterminal.FindTokensNonRecursive(2398);
        // With a single name, the index must be qualified. One part is reported, two or three
        // parts pass, four parts means a database prefix and is rejected, and five or more are
        // reported as exceeding 3 prefixes.
        if (nameTokens.Count == 1)
        {
          int partCount = ParsedTreeHelper.GetObjectNamePartCount(nameTokens[0]);
          if (partCount < 2)
            context.Highlighter.AddError(new SyntaxError(Resource.ERRORDROPINDEX, nameTokens[0]));
          if (partCount == 4)
            context.Highlighter.AddError(new SyntaxError(Resource.ERRORNOTALLOWDATABASENAME, "DROP INDEX", nameTokens[0]));
          if (partCount >= 5)
            context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTNAMECONTAINTMOREPART, ParsedTreeHelper.GetLongObjectName(nameTokens[0]), 3, nameTokens[0]));
        }
        else if (nameTokens.Count == 2)
        {
          // With two names, the second may have up to three parts and the first must be a bare
          // name.
          if (ParsedTreeHelper.GetObjectNamePartCount(nameTokens[1]) > 3)
            context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTNAMECONTAINTMOREPART, ParsedTreeHelper.GetLongObjectName(nameTokens[1]), 2, nameTokens[1]));
          if (ParsedTreeHelper.GetObjectNamePartCount(nameTokens[0]) > 1)
            context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTNAMECONTAINTMOREPART, ParsedTreeHelper.GetLongObjectName(nameTokens[0]), 0, nameTokens[0]));
        }
        // The existence check always uses the first name, whichever layout the clause has, and
        // tests it as SqlTypes.Index.
        ObjectName objectName = ObjectName.GetObjectName(nameTokens[0]);
        if (objectName != null)
          context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST, SqlTypesHelper.ToString(SqlTypes.Index), objectName.ToString(), nameTokens[0]), context.Highlighter.ChangesTracker.BaseLocation, objectName, SqlTypes.Index));
      }
    }
  }
}
