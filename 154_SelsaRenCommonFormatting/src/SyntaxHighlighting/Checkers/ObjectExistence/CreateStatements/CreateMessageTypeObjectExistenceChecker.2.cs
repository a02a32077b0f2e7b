using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
  /// <summary>
  /// Checker for Object Existence for CREATE MESSAGE TYPE statement
  /// </summary>
  internal class CreateMessageTypeObjectExistenceChecker: Checker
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

      //validate AUTHORIZATION user name
      Token fromContainerToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int) TokenId.AUTHORIZATION);
      if(fromContainerToken != null)
      {
        // The name is taken from the first non-comment token after AUTHORIZATION, so a comment
        // between the keyword and the name does not hide it.
        Token containerNameToken = fromContainerToken.NextNonComment();
        ObjectName userName = ObjectName.GetObjectName(containerNameToken);

        // The check is queued and not run here; it is resolved against metadata later, relative to
        // the tracker's base location.
        context.Highlighter.AddMetadataCheck(
          new ObjectNotExistCheck(new SyntaxError(Properties.Resource.ERROR_OBJECT_DOESNT_EXIST,
            SqlTypesHelper.ToString(SqlTypes.User), userName.ToString(), containerNameToken),
            context.Highlighter.ChangesTracker.BaseLocation, userName, SqlTypes.User));
      }

      //validate VALIDATION schema collection name
      Token validationToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int) TokenId.VALIDATION);
      // VALIDATION may also be followed by a keyword rather than a collection name; the check is
      // queued only for the name that follows COLLECTION.
      Token collectionKeywordToken = ParsedTreeHelper.FindToken(token.AsNonterminal, (int) TokenId.COLLECTION);
      if(validationToken != null && collectionKeywordToken != null)
      {
        Token collectionNameToken = collectionKeywordToken.NextNonComment();
        ObjectName collectionName = ObjectName.GetObjectName(collectionNameToken);

        context.Highlighter.AddMetadataCheck(
          new ObjectNotExistCheck(new SyntaxError(Properties.Resource.ERROR_OBJECT_DOESNT_EXIST,
            SqlTypesHelper.ToString(SqlTypes.XmlSchemaCollection), collectionName.ToString(), collectionNameToken),
            context.Highlighter.ChangesTracker.BaseLocation, collectionName, SqlTypes.XmlSchemaCollection));
      }
    }

    #endregion
  }
}
