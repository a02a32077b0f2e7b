/*
 * Queues a metadata check that flags the object named in an ALTER SCHEMA statement when no object
 * of its parsed type exists.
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
  /// Checker for Object Existence for ALTER SCHEMA statement
  /// </summary>
  internal class AlterSchemaObjectExistenceChecker: Checker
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
      Token objectToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int) TokenId.COLON_COLON);

      SqlTypes objectType;
      int objectTypeToken;
      // The out type decides both the type name shown in the error and which kinds of metadata
      // object count as a match. The out token index is not used here.
      ObjectName objectName = ParsedTreeHelper.ParseObject(objectToken.AsNonterminal, out objectType,
        out objectTypeToken);

      // The check is only queued here; whether the error appears is decided later, when the check
      // runs against metadata, with its position shifted from the tracker's base location.
      context.Highlighter.AddMetadataCheck(
        new ObjectNotExistCheck(
          new SyntaxError(Properties.Resource.ERROR_OBJECT_DOESNT_EXIST, SqlTypesHelper.ToString(objectType),
            objectName.ToString(), objectToken),
          context.Highlighter.ChangesTracker.BaseLocation, objectName, objectType));
    }

    #endregion
  }
}
