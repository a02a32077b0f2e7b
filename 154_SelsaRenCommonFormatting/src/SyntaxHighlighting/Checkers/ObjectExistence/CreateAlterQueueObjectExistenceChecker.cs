using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence
{
    /// <summary>
    /// Metadata checker for CREATE and ALTER QUEUE statements (the activation procedure)
    /// </summary>
    internal class CreateAlterQueueObjectExistenceChecker : Checker
    {
        private const int ObjectNameSymbol = 2398;

        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            Token nameToken = token.IsTerminal ? null : ParsedTreeHelper.FindToken(token.AsNonterminal, ObjectNameSymbol);
            if (nameToken == null)
            {
                return;
            }

            ObjectName objectName = ObjectName.GetObjectName(nameToken);
            context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                         SqlTypesHelper.ToString(SqlTypes.Procedure),
                                                                                         objectName.ToString(), nameToken),
                                                 context.Highlighter.ChangesTracker.BaseLocation,
                                                 objectName,
                                                 SqlTypes.Procedure));
        }
    }
}
