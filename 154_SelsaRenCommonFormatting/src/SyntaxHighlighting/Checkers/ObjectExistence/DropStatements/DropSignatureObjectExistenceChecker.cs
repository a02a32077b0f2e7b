/*
 * Registers an existence check for the object named in a drop signature statement. The first
 * ObjectName symbol in the statement tree is read and checked with the broad SqlTypes.Object kind
 * rather than with a specific type.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SqlLanguage = SelsaRen.Common.Formatting.Sql.SqlLanguage;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.DropStatements
{
    /// <summary>
    /// Metadata checker for drop procedure, function signature
    /// </summary>
    internal class DropSignatureObjectExistenceChecker : Checker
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

            // The first ObjectName in the tree is taken as the target; it is used without a null
            // test, so the statement must contain one.
            Token tokenName = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.ObjectName);

            ObjectName objectName = ObjectName.GetObjectName(tokenName);
            // SqlTypes.Object is used for both the message text and the lookup, so the error names
            // a generic object, and the name token positions the error.
            context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(
                                                 new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                 SqlTypesHelper.ToString(SqlTypes.Object),
                                                                 objectName.ToString(), tokenName),
                                                 context.Highlighter.ChangesTracker.BaseLocation,
                                                 objectName, SqlTypes.Object));
        }

    }
}
