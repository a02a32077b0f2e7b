/*
 * Queues existence checks for an ALTER TRIGGER statement: first for the table or view after ON,
 * then for the trigger itself. It first reuses the CREATE TRIGGER name validation and queues
 * nothing when that validation returns false.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.AlterStatements
{
  /// <summary>
  /// Checker for Object Existence for ALTER TRIGGER statement
  /// </summary>
  internal class AlterTriggerObjectExistenceChecker : Checker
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

      if (!CreateTriggerObjectExistenceChecker.CheckTriggerName(token, context))
      {
        return;
      }

      // The parent name is the first non-comment token after ON.
      Token parentToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)TokenId.ON).NextNonComment();
      ObjectName parentName = ObjectName.GetObjectName(parentToken);
      // Either a view or a table satisfies this check.
      context.Highlighter.AddMetadataCheck(
        new ObjectNotExistCheck(
          new SyntaxError(Properties.Resource.ERROR_OBJECT_DOESNT_EXIST,
            SqlTypesHelper.ToString(SqlTypes.View | SqlTypes.Table), parentName.ToString(), parentToken),
          context.Highlighter.ChangesTracker.BaseLocation, parentName, SqlTypes.View | SqlTypes.Table));

      Token objectToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int)TokenId.COLON_COLON);

      // If the first COLON_COLON token is the same token as the parent name, no separate trigger
      // check is queued, so the parent name is never tested as a trigger.
      if (objectToken != parentToken)
      {
        // Otherwise the trigger name must exist as a Trigger object, or an error is reported at
        // that token.
        ObjectName objectName = ObjectName.GetObjectName(objectToken);
        context.Highlighter.AddMetadataCheck(
          new ObjectNotExistCheck(
            new SyntaxError(Properties.Resource.ERROR_OBJECT_DOESNT_EXIST,
              SqlTypesHelper.ToString(SqlTypes.Trigger), objectName.ToString(), objectToken),
            context.Highlighter.ChangesTracker.BaseLocation, objectName, SqlTypes.Trigger));
      }
    }

    #endregion
  }
}
