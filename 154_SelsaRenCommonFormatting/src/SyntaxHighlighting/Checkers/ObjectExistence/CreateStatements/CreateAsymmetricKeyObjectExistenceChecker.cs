/*
 * Registers up to two existence checks for an asymmetric key statement. One covers the owner after
 * an AUTHORIZATION clause, checked as a user; the other covers the name after grammar symbol 158,
 * checked as an assembly. Each anchor is searched separately over the whole statement tree, and a
 * check is added only when its anchor is found. A statement therefore yields zero, one or two
 * checks, owner first.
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
    /// Metadata checker for create asymmetric key
    /// </summary>
    internal class CreateAsymmetricKeyObjectExistenceChecker : Checker
    {
        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // The arguments are validated before the tree is touched; either one being null throws
            // ArgumentNullException.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            Token authorization = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.Authorization);
            // If no AUTHORIZATION clause is found, no owner check is made; the method goes
            // straight on to the assembly branch.
            if (authorization != null)
            {
                // The owner name is the first non-comment token after the AUTHORIZATION symbol.
                Token owner = authorization.NextNonComment();
                ObjectName objectName = ObjectName.GetObjectName(owner);
                // The owner is checked only as SqlTypes.User, and the owner token is passed so the
                // error is placed on the name itself.
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                             SqlTypesHelper.ToString(SqlTypes.User),
                                                                                             objectName.ToString(), owner),
                                                     context.Highlighter.ChangesTracker.BaseLocation,
                                                     objectName,
                                                     SqlTypes.User));
            }

            Token providerKeyName = ParsedTreeHelper.FindToken(token.AsNonterminal, 158);
            // Symbol 158 is optional as well; when it is absent the assembly check is skipped,
            // whatever happened in the owner branch.
            if (providerKeyName != null)
            {
                // The assembly name is the token directly after symbol 158, with comments skipped.
                Token assembly = providerKeyName.NextNonComment();
                ObjectName objectName = ObjectName.GetObjectName(assembly);
                // This error has the same shape as the owner's, but SqlTypes.Assembly is used for
                // both the message text and the lookup.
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
