/*
 * Validates name qualification in DROP statements, driven by the kind token found under the 2147
 * child. ConstraintsPartName gives each kind its allowed prefix count, and every 2398 name
 * exceeding it is reported. DbNameAsPrefix marks kinds where a name of one exact part count counts
 * as a database prefix. Kind 1439 adds a rule that names must be qualified. Finally a metadata
 * check is queued that the first object name found exists.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.DropStatement
{
  internal class DropStatementChecker : Checker
  {
        /// <summary>
        /// Backing fields for the lookup properties below; each is filled on first read and then
        /// reused by all instances.
        /// </summary>
        private static Dictionary<int, int> constraintsPartName;
        private static Dictionary<int, int> dbNameAsPrefix;
        private static int[] listTypeTokens;

        /// <summary>
        /// Maps a drop-kind symbol index to the number of prefixes its names may carry.
        /// CheckNumberOfPrefixes allows value + 1 parts, so 1439 (value 3) permits four parts and
        /// 434 (value 0) only a bare name.
        /// </summary>
        private static Dictionary<int, int> ConstraintsPartName
    {
      get
      {
        if (constraintsPartName == null)
        {
          constraintsPartName = new Dictionary<int, int>();
          constraintsPartName.Add(1439, 3);
          constraintsPartName.Add(850, 3);
          constraintsPartName.Add(1470, 2);
          constraintsPartName.Add(547, 2);
          constraintsPartName.Add(782, 2);
          constraintsPartName.Add(1173, 2);
          constraintsPartName.Add(1175, 2);
          constraintsPartName.Add(1311, 2);
          constraintsPartName.Add(1576, 2);
          constraintsPartName.Add(65, 2);
          constraintsPartName.Add(1465, 2);
          constraintsPartName.Add(1200, 2);
          constraintsPartName.Add(1347, 2);
          constraintsPartName.Add(1526, 1);
          constraintsPartName.Add(308, 1);
          constraintsPartName.Add(434, 0);
          constraintsPartName.Add(934, 0);
          constraintsPartName.Add(267, 0);
          constraintsPartName.Add(340, 0);
          constraintsPartName.Add(1552, 0);
          constraintsPartName.Add(1291, 0);
          constraintsPartName.Add(270, 0);
          constraintsPartName.Add(1318, 0);
          constraintsPartName.Add(415, 0);
          constraintsPartName.Add(678, 0);
          constraintsPartName.Add(1134, 0);
          constraintsPartName.Add(987, 0);
          constraintsPartName.Add(1296, 0);
          constraintsPartName.Add(1361, 0);
        }
        return constraintsPartName;
      }
    }

    /// <summary>
    /// Maps a drop-kind symbol index to the part count at which a name is treated as carrying a
    /// database prefix. For example, 547 maps to 3, so a three-part name is rejected. 1439 maps to
    /// 4.
    /// </summary>
    private static Dictionary<int, int> DbNameAsPrefix
    {
      get
      {
        if (dbNameAsPrefix == null)
        {
          dbNameAsPrefix = new Dictionary<int, int>();
          dbNameAsPrefix.Add(547, 3);
          dbNameAsPrefix.Add(782, 3);
          dbNameAsPrefix.Add(1173, 3);
          dbNameAsPrefix.Add(1175, 3);
          dbNameAsPrefix.Add(1311, 3);
          dbNameAsPrefix.Add(1439, 4);
          dbNameAsPrefix.Add(1576, 3);
          dbNameAsPrefix.Add(65, 3);
          dbNameAsPrefix.Add(1465, 3);
          dbNameAsPrefix.Add(1347, 3);
        }
        return dbNameAsPrefix;
      }
    }

    /// <summary>
    /// Every key of ConstraintsPartName, used to locate the kind token. Because the array is
    /// derived from that map, each kind found here always has a limit there.
    /// </summary>
    private static int[] ListTypeTokens
    {
      get
      {
        return listTypeTokens ?? (listTypeTokens = new List<int>(ConstraintsPartName.Keys).ToArray());
      }
    }

    protected override void Check(Token token, CheckerContext context)
    {
      if (token == null)
        throw new ArgumentNullException(nameof (token));
      if (context == null)
        throw new ArgumentNullException(nameof (context));
      Token dropListType = token.AsNonterminal.FindToken(2147);
      Token firstToken = dropListType?.AsNonterminal.FindTokenNonRecursive(ListTypeTokens);
      List<Token> kindTokens = dropListType?.AsNonterminal.FindTokensNonRecursive(ListTypeTokens);
      if (firstToken == null)
        return;
      int maxCount;
      // TryGetValue always succeeds here, since firstToken was found using the map's own keys.
      DropStatementChecker.ConstraintsPartName.TryGetValue(firstToken.Symbol.Index, out maxCount);
      // When several kind tokens are present, the limit of the last one that differs from
      // firstToken, in list order, replaces the first kind's limit.
      foreach (Token kindToken in kindTokens)
      {
        if (kindToken != firstToken)
          DropStatementChecker.ConstraintsPartName.TryGetValue(kindToken.Symbol.Index, out maxCount);
      }
      DropStatementChecker.CheckNumberOfPrefixes(token, context, maxCount);
      DropStatementChecker.CheckDbNameAsPrefix(token, context, dropListType);
      // Only when the first kind token is 1439 must every name have at least two parts.
      if (firstToken.Symbol.Index == 1439)
        DropStatementChecker.CheckDropStatisticsStatement(token, context);
      // Only the first 2398 token found is checked for existence, and it is checked as a generic
      // SqlTypes.Object.
      Token nameToken = ParsedTreeHelper.FindToken(token.AsNonterminal, 2398);
      if (nameToken == null)
        return;
      ObjectName objectName = ObjectName.GetObjectName(nameToken);
      context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST, SqlTypesHelper.ToString(SqlTypes.Object), objectName.ToString(), nameToken), context.Highlighter.ChangesTracker.BaseLocation, objectName, SqlTypes.Object));
    }

    private static void CheckDbNameAsPrefix(Token dropStatement, CheckerContext context, Token dropListType)
    {
      // Copies the map's keys into a fresh array on each call to pass them as search symbols.
      int[] dbPrefixKinds = new int[DropStatementChecker.DbNameAsPrefix.Keys.Count];
      DropStatementChecker.DbNameAsPrefix.Keys.CopyTo(dbPrefixKinds, 0);
      Token kindToken = dropListType.AsNonterminal.FindTokenNonRecursive(dbPrefixKinds);
      if (kindToken == null)
        return;
      int maxCount;
      DropStatementChecker.DbNameAsPrefix.TryGetValue(kindToken.Symbol.Index, out maxCount);
      foreach (Token objectNameToken in dropStatement.AsNonterminal.FindTokens(new int[1]
      {
        2398
      }, new int[1]{ 2402 }, (int[]) null))
      {
        // The test is equality, not a threshold. For kind 1439, only four-part names are reported
        // here; longer ones fall to CheckNumberOfPrefixes.
        if (ParsedTreeHelper.GetObjectNamePartCount(objectNameToken) == maxCount)
          context.Highlighter.AddError(new SyntaxError(Resource.ERRORNOTALLOWDATABASENAME, string.Format(CultureInfo.InvariantCulture, "DROP {0}", ObjectName.GetObjectName(kindToken).Name), objectNameToken));
      }
    }

    private static void CheckDropStatisticsStatement(Token dropStatement, CheckerContext context)
    {
      foreach (Token objectNameToken in dropStatement.AsNonterminal.FindTokens(new int[1]
      {
        2398
      }, new int[1]{ 2402 }, (int[]) null))
      {
        if (ParsedTreeHelper.GetObjectNamePartCount(objectNameToken) < 2)
          context.Highlighter.AddError(new SyntaxError(Resource.ERRORDROPSTATISTICS, objectNameToken));
      }
    }

    private static void CheckNumberOfPrefixes(Token dropStatement, CheckerContext context, int maxPartCount)
    {
      foreach (Token objectNameToken in dropStatement.AsNonterminal.FindTokens(new int[1]
      {
        2398
      }, new int[1]{ 2402 }, (int[]) null))
      {
        // For example, with maxPartCount 2 a four-part name exceeds 3 and is reported, while a
        // three-part name passes.
        if (ParsedTreeHelper.GetObjectNamePartCount(objectNameToken) > maxPartCount + 1)
          context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTNAMECONTAINTMOREPART, ParsedTreeHelper.GetLongObjectName(objectNameToken), maxPartCount, objectNameToken));
      }
    }
  }
}
