/*
 * Registers one existence check for a database encryption key statement. The first object name
 * part in the statement tree is taken as the name of the encrypting certificate and checked as
 * SqlTypes.Certificate.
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
    /// Metadata checker for create database encryption key
    /// </summary>
    internal class CreateDatabaseEncryptionKeyObjectExistenceChecker : Checker
    {
        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // Both arguments must be non-null; otherwise ArgumentNullException is thrown.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Only the first ObjectNamePart anywhere in the tree is used, so the certificate must
            // be the first name part in the statement; any later names are not checked here.
            Token encryptionByToken = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.ObjectNamePart);
            ObjectName objectName = ObjectName.GetObjectName(encryptionByToken);
            // The name token is passed to SyntaxError so that the error is placed on the name, and
            // SqlTypes.Certificate is used for both the message and the lookup.
            context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                         SqlTypesHelper.ToString(SqlTypes.Certificate),
                                                                                         objectName.ToString(), encryptionByToken),
                                                 context.Highlighter.ChangesTracker.BaseLocation,
                                                 objectName,
                                                 SqlTypes.Certificate));
        }
    }
}
