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
    /// Metadata checker for Drop Trigger statement
    /// </summary>
    internal class DropTriggerObjectExistenceChecker : Checker
    {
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

            // Only the name-part rules are checked here; this checker queues no existence lookup.
            CheckTriggerName(token, context);
        }

        /// <summary>
        /// Check trigger name token
        /// According to the msdn spec, database name after trigger name is not allowed
        /// </summary>
        /// <param name="triggerNameToken">Triger name token</param>
        /// <param name="isTableTrigger">Indicates is table trigger or not</param>
        /// <param name="context">Object with some additional objects</param>
        /// <returns>True if statement is correct, otherwise false</returns>
        internal static bool CheckTriggerName(Token triggerNameToken, bool isTableTrigger, CheckerContext context)
        {
            int count = ParsedTreeHelper.GetObjectNamePartCount(triggerNameToken);

            // Count 1 always passes. Count 2 passes only for table triggers, where a schema part
            // is allowed.
            if (!isTableTrigger && count == 2)
            {
                // For non-table triggers object name can't contain schema
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORSCHEMADDLLOGONTRIGGER, triggerNameToken));
                return false;
            }
            if (count == 3)
            {
                // Trigger name can't contain database name
                context.Highlighter.AddError(new SyntaxError(Resource.ERRORNOTALLOWDATABASENAME, "DROP TRIGGER", triggerNameToken));
                return false;
            }
            // Four or more parts are reported with a limit of 2, the largest count accepted for
            // table triggers.
            if (count >= 4)
            {
                context.Highlighter.AddError(new SyntaxError(Resource.ERROROBJECTNAMECONTAINTMOREPART,
                    ParsedTreeHelper.GetLongObjectName(triggerNameToken), 2, triggerNameToken));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check trigger names of the statement
        /// </summary>
        /// <param name="token">Drop trigger token</param>
        /// <param name="context">Object with some additional objects</param>
        /// <returns>True if statement is correct, otherwise false</returns>
        private static bool CheckTriggerName(Token token, CheckerContext context)
        {
            // The statement is treated as a table trigger when it has no ON clause; with ON,
            // schema-qualified names are rejected.
            bool isTableTrigger = token.AsNonterminal.FindTokenNonRecursive(new int[] { SqlLanguage.On }) == null;
            bool result = true;

            // Every listed trigger name is checked, and the loop does not stop at the first
            // failure, so each bad name gets its own error.
            foreach (Token triggerName in token.AsNonterminal.FindTokens(new int[] { SqlLanguage.ObjectName }, new int[] { 2402 }, null))
            {
                if (!CheckTriggerName(triggerName, isTableTrigger, context))
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
