using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
  /// <summary>
  /// Checker for Object Existence for CREATE STATISTICS statement
  /// </summary>
  internal class CreateStatisticsObjectExistenceChecker: Checker
  {
    #region metods

    /// <summary>
    /// Makes checking object existence for the specified token.
    /// </summary>
    /// <param name="token">The token to check.</param>
    /// <param name="context">The context variables.</param>
    protected override void Check(Token token, CheckerContext context)
    {
      if(token == null)
      {
        throw new ArgumentNullException("token");
      }
      if(context == null)
      {
        throw new ArgumentNullException("context");
      }

      // The ON token is assumed to be present; the result of FindToken is used without a null
      // check, so a tree without ON throws here.
      Token nameToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int) TokenId.ON).NextNonComment();
      ObjectName parentName = ObjectName.GetObjectName(nameToken);
      // A single check covers both kinds: the name passes if it resolves to either a view or a
      // table.
      context.Highlighter.AddMetadataCheck(
        new ObjectNotExistCheck(new SyntaxError(Properties.Resource.ERROR_OBJECT_DOESNT_EXIST,
          SqlTypesHelper.ToString(SqlTypes.View | SqlTypes.Table), parentName.ToString(), nameToken),
          context.Highlighter.ChangesTracker.BaseLocation, parentName, SqlTypes.View | SqlTypes.Table));
    }

    #endregion
  }
}
