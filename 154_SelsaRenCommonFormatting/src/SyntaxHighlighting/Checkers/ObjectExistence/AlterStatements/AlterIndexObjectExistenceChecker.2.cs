using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.AlterStatements
{
  /// <summary>
  /// Checker for Object Existence for ALTER INDEX statement
  /// </summary>
  internal class AlterIndexObjectExistenceChecker : Checker
  {
    #region methods

    /// <summary>
    /// Makes checking object existence for the specified token.
    /// </summary>
    /// <param name="token">The token to check.</param>
    /// <param name="context">The context variables.</param>
    protected override void Check(Token token, CheckerContext context)
    {
      if (token == null)
      {
        throw new ArgumentNullException("token");
      }
      if (context == null)
      {
        throw new ArgumentNullException("context");
      }

      // The first COLON_COLON node is taken to be the table or view name that the index belongs
      // to.
      Token objectToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)TokenId.COLON_COLON);
      ObjectName objectName = ObjectName.GetObjectName(objectToken);
      // Views and tables are accepted alike because indexes may sit on either.
      context.Highlighter.AddMetadataCheck(
        new ObjectNotExistCheck(
          new SyntaxError(Properties.Resource.ERROR_OBJECT_DOESNT_EXIST,
            SqlTypesHelper.ToString(SqlTypes.View | SqlTypes.Table), objectName.ToString(), objectToken),
          context.Highlighter.ChangesTracker.BaseLocation, objectName, SqlTypes.View | SqlTypes.Table));
    }

    #endregion
  }
}
