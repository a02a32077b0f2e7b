/*
 * Registers existence checks for the owner and the assembly of a certificate statement. The owner
 * is the token after an AUTHORIZATION clause and is checked as a user. The assembly is the token
 * after grammar symbol 158 and is checked as an assembly. Both clauses are optional and searched
 * separately in the statement tree; each one found produces one ObjectNotExistCheck on the
 * highlighter, owner first.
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
    /// Metadata checker for create certificate
    /// </summary>
    internal class CreateCertificateObjectExistenceChecker : Checker
    {
        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // Guard clauses: a null token or context throws before any work is done.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            Token authorization = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.Authorization);
            // If AUTHORIZATION is absent, the owner is left unchecked; for example, a statement
            // with only the symbol 158 clause yields exactly one check.
            if (authorization != null)
            {
                // Comments between the AUTHORIZATION keyword and the owner name are skipped by
                // NextNonComment.
                Token owner = authorization.NextNonComment();
                ObjectName objectName = ObjectName.GetObjectName(owner);
                // The error is built with the owner token, so a missing user is highlighted on the
                // name rather than on the keyword.
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                             SqlTypesHelper.ToString(SqlTypes.User),
                                                                                             objectName.ToString(), owner),
                                                     context.Highlighter.ChangesTracker.BaseLocation,
                                                     objectName,
                                                     SqlTypes.User));
            }

            Token assemblyTokenName = ParsedTreeHelper.FindToken(token.AsNonterminal, 158);
            // Symbol 158 anchors the assembly clause; without it the method ends after the owner
            // branch.
            if (assemblyTokenName != null)
            {
                // The name read here is the first non-comment token after the anchor.
                Token assembly = assemblyTokenName.NextNonComment();
                ObjectName objectName = ObjectName.GetObjectName(assembly);
                // The check uses SqlTypes.Assembly for both the message text and the lookup.
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                             SqlTypesHelper.ToString(SqlTypes.Assembly),
                                                                                             objectName.ToString(),
                                                                                             assembly),
                                                     context.Highlighter.ChangesTracker.BaseLocation,
                                                     objectName,
                                                     SqlTypes.Assembly));
            }
        }
    }
}
