/*
 * Validates the object name in a CREATE or ALTER TRIGGER statement. It finds the name directly
 * under the statement and splits it into parts with ObjectName. It then reports a database-part
 * error and a schema-part error independently, so a name carrying both parts gets two errors. A
 * statement without a name token gets none.
 */
using System;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger
{
    class DdlLogonTriggerChecker : Checker
    {
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
                throw new ArgumentNullException("token");
            if (context == null)
                throw new ArgumentNullException("context");

            // The search is non-recursive, so name nodes nested deeper in the statement are not
            // considered.
            Token triggerNameToken = token.AsNonterminal.FindTokenNonRecursive(2398/*<table_or_procedure_or_view_or_function_name>*/);
            if (triggerNameToken != null)
            {
                ObjectName name = ObjectName.GetObjectName(triggerNameToken);
                // see http://msdn.microsoft.com/en-us/library/ms189799.aspx
                if (!string.IsNullOrEmpty(name.DatabaseName))
                {
                    context.Highlighter.AddError(new SyntaxError(SelsaRen.Common.Formatting.Properties.Resource.ERRORDEFINITIONDBNAME, "CREATE/ALTER TRIGGER", triggerNameToken));
                }
                if (!string.IsNullOrEmpty(name.SchemaName))
                {
                    context.Highlighter.AddError(new SyntaxError(SelsaRen.Common.Formatting.Properties.Resource.ERRORSCHEMADDLLOGONTRIGGER, triggerNameToken));
                }
            }
        }

    }
}
