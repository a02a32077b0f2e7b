/*
 * Queues a metadata check for the object named in an ALTER AUTHORIZATION statement, to be
 * evaluated against database metadata later so that an object-does-not-exist error can be raised
 * on it.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.AlterStatements
{
  /// <summary>
  /// Checker for Object Existence for ALTER AUTHORIZATION statement
  /// </summary>
  internal class AlterAuthorizationObjectExistenceChecker: Checker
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

      Token objectToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)TokenId.COLON_COLON, false);

      SqlTypes objectType;
      int objectTypeToken;
      // ParseObject reads both the name and its type from the same node. That type is used both in
      // the error text and as the set of metadata types searched, so the two always agree.
      ObjectName objectName = ParsedTreeHelper.ParseObject(objectToken.AsNonterminal, out objectType,
        out objectTypeToken);
      // The error is anchored at objectToken, and its position is computed from the tracker's base
      // location.
      context.Highlighter.AddMetadataCheck(
        new ObjectNotExistCheck(
          new SyntaxError(Properties.Resource.ERROR_OBJECT_DOESNT_EXIST, SqlTypesHelper.ToString(objectType),
            objectName.ToString(), objectToken),
          context.Highlighter.ChangesTracker.BaseLocation, objectName, objectType));
    }

    #endregion
  }
}
