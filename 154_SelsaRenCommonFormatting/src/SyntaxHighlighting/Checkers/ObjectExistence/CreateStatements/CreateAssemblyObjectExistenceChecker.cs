/*
 * Reports a possibly missing owner for an assembly statement. When an AUTHORIZATION clause appears
 * anywhere in the statement tree, the token after it is read as the owner name. An
 * ObjectNotExistCheck for a role or user is then given to the highlighter; without that clause
 * nothing is registered.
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
    /// Metadata checker for create assembly
    /// </summary>
    internal class CreateAssemblyObjectExistenceChecker : Checker
    {
        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // A null token or context is rejected up front with ArgumentNullException.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            Token authorization = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.Authorization);
            // The clause is optional; FindToken returning null means no owner was written, and the
            // method ends without adding a check.
            if (authorization != null)
            {
                // The owner is the first non-comment token following the AUTHORIZATION symbol.
                Token owner = authorization.NextNonComment();
                ObjectName objectName = ObjectName.GetObjectName(owner);
                // Role | User is passed both to SqlTypesHelper.ToString for the message text and
                // to the check itself, so the message and the lookup name the same combined kind;
                // the sibling owner checks pass only User.
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                             SqlTypesHelper.ToString(SqlTypes.Role | SqlTypes.User),
                                                                                             objectName.ToString(), owner),
                                                     context.Highlighter.ChangesTracker.BaseLocation,
                                                     objectName,
                                                     SqlTypes.Role | SqlTypes.User));
            }
        }
    }
}
