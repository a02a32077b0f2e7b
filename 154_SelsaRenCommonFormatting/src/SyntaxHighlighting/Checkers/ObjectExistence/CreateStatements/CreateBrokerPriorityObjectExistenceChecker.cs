/*
 * Adds existence checks for the contract and the local service named in a broker priority
 * statement. For each of two anchor symbols, 341 then 925, it finds the anchor in the statement
 * tree and takes the token returned by NextNonComment(2). It registers a check only when that
 * token is an object name part; any other token at that position is skipped. The two branches
 * share no state and always run in that order, contract first.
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
    /// Metadata checker for create broker priority
    /// </summary>
    internal class CreateBrokerPriorityObjectExistenceChecker : Checker
    {
        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // A null token or context throws ArgumentNullException.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            Token messageTypeNamePart = ParsedTreeHelper.FindToken(token.AsNonterminal, 341);
            // Anchor 341 is optional; a null result skips the contract branch entirely.
            if (messageTypeNamePart != null)
            {
                // The token is taken from NextNonComment(2) rather than the immediate successor;
                // the symbol test below decides whether it is a name at all.
                Token contract = messageTypeNamePart.NextNonComment(2);
                // Only an ObjectNamePart is checked; any other symbol at that position registers
                // nothing, so a non-name value in the clause raises no existence error.
                if (contract.Symbol.Index == SqlLanguage.ObjectNamePart)
                {
                    ObjectName objectName = ObjectName.GetObjectName(contract);
                    context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                                 SqlTypesHelper.ToString(SqlTypes.Contract),
                                                                                                 objectName.ToString(), contract),
                                                         context.Highlighter.ChangesTracker.BaseLocation,
                                                         objectName,
                                                         SqlTypes.Contract));
                }
            }

            Token localServiceNamePart = ParsedTreeHelper.FindToken(token.AsNonterminal, 925);
            // Anchor 925 is searched independently of the contract branch; when it is missing, no
            // service check is added.
            if (localServiceNamePart != null)
            {
                // The service name is read the same way as the contract name, starting this time
                // from anchor 925.
                Token service = localServiceNamePart.NextNonComment(2);
                if (service.Symbol.Index == SqlLanguage.ObjectNamePart)
                {
                    ObjectName objectName = ObjectName.GetObjectName(service);
                    // A name found here is checked against SqlTypes.Service, with the service
                    // token positioning the error.
                    context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                                 SqlTypesHelper.ToString(SqlTypes.Service),
                                                                                                 objectName.ToString(), service),
                                                         context.Highlighter.ChangesTracker.BaseLocation,
                                                         objectName,
                                                         SqlTypes.Service));
                }
            }
        }

    }
}
