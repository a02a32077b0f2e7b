/*
 * Finds calls to procedures and functions in a parsed SQL tree and rewrites their argument lists.
 * Only EXECUTE statements and function calls are inspected: the object name and any argument list
 * are located, and the object is recorded as found. The context's helper then decides whether this
 * object needs changing. If it does, the arguments are wrapped in ExecutedParameters and passed to
 * the context's ParameterAction, and any rewrite it makes marks the context as modified.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class ChangeParametersListRefactor : AbstractObjectFound
    {
        #region Constructors

        public ChangeParametersListRefactor(FormattingLogger logger) : base(logger) { }

        #endregion

        #region Protected override methods

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // The global context must be a RefactorParameterContext, since it supplies both the
            // Helper and the ParameterAction used below.
            var refactorParameterContext = globalRefactorContext as RefactorParameterContext;

            NonterminalToken executeParametersToken = null;
            NonterminalToken objectNameToken = null;
            var isQualifiedProcedure = false;
            List<Token> executedParameters = null;
            // Only these two symbols are handled; any other token leaves objectNameToken null and
            // returns at the check below.
            switch (token.Symbol.Index)
            {
                case SqlSymbols.Execute_statement:
                    objectNameToken = token.AsNonterminal.FindTokenNonRecursive(SqlSymbols.Simple_object_name) as NonterminalToken;
                    executeParametersToken = token.AsNonterminal.FindTokenNonRecursive(SqlSymbols.Execute_parameter_list) as NonterminalToken;

                    if (executeParametersToken != null)
                        executedParameters = executeParametersToken.AsNonterminal.FindTokens(new[] { SqlSymbols.Execute_parameter }, new[] { SqlSymbols.Execute_parameter_list }, null);
                    break;
                case SqlSymbols.Function_call:
                    // The flag marks function-call syntax; the action uses it to pick
                    // expression_parameter_list rather than execute_parameter_list shapes.
                    isQualifiedProcedure = true;
                    objectNameToken = token.AsNonterminal.FindTokenNonRecursive(SqlSymbols.Simple_object_name) as NonterminalToken;
                    // A function's arguments sit inside Argument_list_or_asterisk, so a deeper
                    // FindToken is used instead of the non-recursive lookup.
                    executeParametersToken = token.AsNonterminal.FindToken(new[] { SqlSymbols.Expression_parameter_list }, new[] { SqlSymbols.Argument_list_or_asterisk }, null) as NonterminalToken;

                    if (executeParametersToken != null)
                        executedParameters = executeParametersToken.AsNonterminal.FindTokens(new[] { SqlSymbols.Expression_parameter }, new[] { SqlSymbols.Expression_parameter_list }, null);
                    break;
            }

            if (objectNameToken == null)
                return;

            // The object is recorded before the NeedReplace filter, so it is reported as found
            // even when it is left unchanged.
            AddObjectFound(token.AsNonterminal, objectNameToken, SqlTypes.Object);

            var objectName = ObjectName.GetObjectName(objectNameToken);

            if (!refactorParameterContext.Helper.NeedReplace(objectName))
                return;

            // A call without arguments still gets an empty ExecutedParameters, and
            // executeParametersToken stays null, which tells the action to build a new list.
            ExecutedParameters parameters = executedParameters == null
                ? new ExecutedParameters(new List<Token>(), refactorContextSettings.MetadataHelper)
                : new ExecutedParameters(executedParameters, refactorContextSettings.MetadataHelper);

            // Modified is only ever set to true here, so one rewrite anywhere keeps the context
            // marked.
            if (refactorParameterContext.ParameterAction.ProcessExecParameters(parameters, token.AsNonterminal,
                executeParametersToken, isQualifiedProcedure))
                refactorParameterContext.Modified = true;
        }

        #endregion
    }
}
