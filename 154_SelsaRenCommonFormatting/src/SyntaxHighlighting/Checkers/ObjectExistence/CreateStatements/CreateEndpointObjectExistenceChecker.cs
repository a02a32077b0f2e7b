/*
 * Registers existence checks for the owner and the certificate of an endpoint statement. When an
 * AUTHORIZATION clause is present, the token after it is checked as a user. When a Certificate
 * symbol is found, the token after it is checked as a certificate. The two searches are
 * independent, so zero, one or two ObjectNotExistCheck objects reach the highlighter, owner first.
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
    /// Metadata checker for Create Endpoint
    /// </summary>
    internal class CreateEndpointObjectExistenceChecker : Checker
    {
        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // A null token or context throws ArgumentNullException before any search.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            Token authorization = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.Authorization);
            // The owner branch is skipped entirely when no AUTHORIZATION clause exists.
            if (authorization != null)
            {
                // The owner is the first non-comment token after the AUTHORIZATION symbol.
                Token owner = authorization.NextNonComment();
                ObjectName objectName = ObjectName.GetObjectName(owner);
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                             SqlTypesHelper.ToString(SqlTypes.User),
                                                                                             objectName.ToString(), owner),
                                                     context.Highlighter.ChangesTracker.BaseLocation,
                                                     objectName,
                                                     SqlTypes.User));
            }

            // The Certificate symbol is looked up with an extra true argument; a null result means
            // there is no certificate clause and no second check.
            Token forService = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.Certificate, true);
            if (forService != null)
            {
                // The certificate name is the first non-comment token after the Certificate
                // symbol.
                Token serviceToken = forService.NextNonComment();
                ObjectName objectName = ObjectName.GetObjectName(serviceToken);
                // The name is checked as SqlTypes.Certificate, with the name token as the error
                // position.
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
                                                     new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                     SqlTypesHelper.ToString(SqlTypes.Certificate),
                                                                     objectName.ToString(), serviceToken),
                                                     context.Highlighter.ChangesTracker.BaseLocation,
                                                     objectName,
                                                     SqlTypes.Certificate));
            }
        }
    }
}
