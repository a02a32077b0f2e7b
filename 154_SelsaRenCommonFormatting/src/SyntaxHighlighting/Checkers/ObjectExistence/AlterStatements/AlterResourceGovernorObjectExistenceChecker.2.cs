using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.AlterStatements
{
  /// <summary>
  /// Checker for Object Existence for ALTER RESOURCE GOVERNOR statement
  /// </summary>
  internal class AlterResourceGovernorObjectExistenceChecker: Checker
  {
    #region methods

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

      // The first COLON_COLON node is taken as the classifier function name and is checked only as
      // a function.
      Token objectToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)TokenId.COLON_COLON);
      ObjectName objectName = ObjectName.GetObjectName(objectToken);
      context.Highlighter.AddMetadataCheck(
        new ObjectNotExistCheck(new SyntaxError(Properties.Resource.ERROR_OBJECT_DOESNT_EXIST,
          SqlTypesHelper.ToString(SqlTypes.Function), objectName.ToString(), objectToken),
          context.Highlighter.ChangesTracker.BaseLocation, objectName, SqlTypes.Function));
    }
    #endregion
  }
}
