/*
 * Grammar handler for procedure and function parameter declarations: it finds the declaration's
 * default value and its surrounding reserved words and passes them to the signature action, which
 * renames or changes the declaration.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class RenameParameterFunctionHeader : Refactor
    {
        public RenameParameterFunctionHeader(FormattingLogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Expects the global context to be a RefactorParameterContext.
        /// </summary>
        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            RefactorParameterContext refContext = globalRefactorContext as RefactorParameterContext;

            List<Token> reservedWords = null;
            NonterminalToken initParameter = null;
            bool isDeclare = false;
            // Symbols other than the two declaration kinds leave initParameter null and
            // reservedWords empty, yet are still passed to ProcessDeclareParameters.
            switch (token.Symbol.Index)
            {
                case (int)MsSqlGrammarEnum.ProcedureParameterDeclaration:
                    // Only procedure declarations are flagged as declarations for
                    // ProcessDeclareParameters.
                    isDeclare = true;
                    //--Procedure parameter declaration
                    initParameter = token.AsNonterminal.FindTokenNonRecursive((int)MsSqlGrammarEnum.ConstantValue) as NonterminalToken;
                    if (initParameter != null)
                    {
                        reservedWords = token.AsNonterminal.FindTokens((int)MsSqlGrammarEnum.OptionalReservedWords, (int)MsSqlGrammarEnum.ConstantValue);
                    }
                    break;

                case (int)MsSqlGrammarEnum.FunctionParameterDeclaration:
                    //--Function parameter declaration
                    initParameter = token.AsNonterminal.FindToken((int)MsSqlGrammarEnum.ScopedDefaultConstant,
                        (int)MsSqlGrammarEnum.DefaultConstantValue) as NonterminalToken;
                    if (initParameter != null)
                    {
                        reservedWords = initParameter.FindTokens((int)MsSqlGrammarEnum.DefaultConstantValue, (int)MsSqlGrammarEnum.ScopedDefaultConstant);
                    }
                    break;
            }
            // A declaration without a default gets an empty reserved-word list, so
            // ExecutedParameters never receives null.
            if (reservedWords == null)
                reservedWords = new List<Token>();
            ExecutedParameters execParams = new ExecutedParameters(reservedWords, refactorContextSettings.MetadataHelper);
            // Modified is set only when the action reports a change; it is never reset here.
            if (refContext.ParameterAction.ProcessDeclareParameters(execParams, token.AsNonterminal, initParameter, isDeclare))
            {
                refContext.Modified = true;
            }
        }
    }
}
