/*
 * Registers an existence check for the queue referenced by an event notification statement. If a
 * Queue symbol is found in the statement tree, the next non-comment token is read as the queue
 * name and checked as SqlTypes.Queue. Otherwise nothing is added.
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
    /// Metadata checker for create event notification
    /// </summary>
    internal class CreateEventNotificationObjectExistenceChecker : Checker
    {
        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // ArgumentNullException is thrown for a null token or context.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            Token queue = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.Queue);
            // The queue reference is optional; a null search result ends the method without adding
            // a check.
            if (queue != null)
            {
                // Comments between the Queue keyword and the name are skipped, so the name token
                // is the first real token after the keyword.
                Token queueToken = queue.NextNonComment();
                ObjectName objectName = ObjectName.GetObjectName(queueToken);
                // The error carries the queue name token, so it is highlighted on the name.
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
                                                     new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                     SqlTypesHelper.ToString(SqlTypes.Queue),
                                                                     objectName.ToString(), queueToken),
                                                     context.Highlighter.ChangesTracker.BaseLocation,
                                                     objectName,
                                                     SqlTypes.Queue));
            }
        }

    }
}
