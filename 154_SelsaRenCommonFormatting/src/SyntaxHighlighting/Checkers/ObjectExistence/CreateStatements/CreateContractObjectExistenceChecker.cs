/*
 * Validates a contract statement in three steps. An optional AUTHORIZATION owner is checked as a
 * user. Every message type named inside the MessageTypes list is then checked as a message type.
 * Finally, when grammar symbol 856 is absent from the tree, an error is reported at once on the
 * first object name part. The first two steps register ObjectNotExistCheck objects, while the last
 * calls AddError directly and so does not depend on any existence lookup.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SqlLanguage = SelsaRen.Common.Formatting.Sql.SqlLanguage;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
    /// <summary>
    /// Metadata checker for create contract
    /// </summary>
    internal class CreateContractObjectExistenceChecker : Checker
    {
        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // A null token or context is rejected with ArgumentNullException.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            Token authorization = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.Authorization);
            // The owner is checked only when an AUTHORIZATION clause is written.
            if (authorization != null)
            {
                Token owner = authorization.NextNonComment();
                ObjectName objectName = ObjectName.GetObjectName(owner);
                // The owner is checked as SqlTypes.User, and its token positions the error.
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                             SqlTypesHelper.ToString(SqlTypes.User),
                                                                                             objectName.ToString(), owner),
                                                     context.Highlighter.ChangesTracker.BaseLocation,
                                                     objectName,
                                                     SqlTypes.User));
            }

            // MessageTypes is used without a null test, so the statement must contain that list
            // for the loop below to run.
            Token messageTypes = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.MessageTypes);
            // One check is added for each ObjectName found under the list; for example, a list
            // naming two message types adds two checks.
            foreach (Token messageType in ParsedTreeHelper.FindTokens(messageTypes.AsNonterminal, SqlLanguage.ObjectName, true))
            {
                // Each message type's name is parsed from its own token, so every error points at
                // the entry that may be missing.
                ObjectName messageName = ObjectName.GetObjectName(messageType);
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
                                                     new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                     SqlTypesHelper.ToString(SqlTypes.MessageType),
                                                                     messageName.ToString(), messageType),
                                                     context.Highlighter.ChangesTracker.BaseLocation,
                                                     messageName,
                                                     SqlTypes.MessageType));
            }

            // Set the missing initiator as the error
            bool isIncludeStatedNotFound = ParsedTreeHelper.FindToken(token.AsNonterminal, 856, true) == null;

            // The error is raised only when symbol 856 is not found anywhere in the statement
            // tree.
            if (isIncludeStatedNotFound)
            {
                // The error is placed on the first ObjectNamePart in the statement, found with the
                // array-based FindToken overload, and that token's text is also passed into the
                // message.
                Token initiator = token.AsNonterminal.FindToken(new int[] { SqlLanguage.ObjectNamePart });
                context.Highlighter.AddError(new SyntaxError(Resource.ERROR_CONTRACT_INITIATOR, initiator.Text, initiator));
            }

        }
    }
}
