using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.AllExpression
{
    // MSDN article - NEXT VALUE FOR(Transact-SQL)
    // https://learn.microsoft.com/en-us/sql/t-sql/functions/next-value-for-transact-sql?view=sql-server-ver16
    // Syntax
    // NEXT VALUE FOR [ database_name . ] [ schema_name . ] sequence_name [ OVER ( <over_order_by_clause> ) ]
    // sequence_name
    // Is the name of the sequence object from which to obtain the next value. sequenceis an optional keyword.
    // OVER clause
    // Optional. Determines the order in which the sequence values are generated. Required for sequence objects created for a table column. Not permitted in the definition of a column default constraint.
    internal class NextValueForFunctionChecker : Checker
    {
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

            // This walks every ancestor up to the root, so several enclosing contexts can each add
            // their own error for the same call.
            NonterminalToken parentToken = token.Parent;
            while (parentToken != null)
            {
                switch (parentToken.Symbol.Index)
                {
                    case 1695:
                    case 1743:
                    case 1887:
                    case 1895:
                    case 1907:
                    case 1941:
                    case 1957:
                    case 1982:
                    case 2005:
                        // The break leaves only the switch, so the walk goes on and an outer
                        // context can report as well.
                        context.Highlighter.AddError(new SyntaxError(Resource.ERROR_NEXT_VALUE_FOR_FUNCTION_CALL, token));
                        break;
                    case 2486:
                        // Under an additional-parameter node the call is reported once and the
                        // method returns, which skips the sequence existence check below.
                        if (parentToken.FindParent(2674) != null)
                        {
                            context.Highlighter.AddError(new SyntaxError(Resource.ERROR_NEXT_VALUE_FOR_FUNCTION_CALL, token));
                            return;
                        }
                        break;
                    case 2569:
                        // This reports a different message, and the walk continues.
                        context.Highlighter.AddError(new SyntaxError(Resource.ERROR_NEXT_VALUE_FOR_STATEMENT_USAGE, token));
                        break;
                }
                parentToken = parentToken.Parent;
            }

            // The sequence name is taken only from direct children, and it is assumed to be
            // present; a null would fail in the next calls.
            Token sequenceNameToken = token.AsNonterminal.FindTokenNonRecursive(2398);
            ObjectName sequenceName = ObjectName.GetObjectName(sequenceNameToken);
            // The existence check against metadata is queued only when the name sits under a 2387
            // node.
            if (sequenceNameToken.FindParent(2387) != null)
            {
                // The name is qualified before the check is queued, so the check uses the
                // qualified object name.
                ParsedTreeHelper.QualifyObjectName(sequenceNameToken.AsNonterminal, SqlTypes.Sequence, context.Highlighter.MetadataHelper);
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST, SqlTypes.Sequence.ToString(), sequenceNameToken.Text, sequenceNameToken), context.Highlighter.ChangesTracker.BaseLocation, sequenceName, SqlTypes.Sequence));
            }
        }
    }
}
