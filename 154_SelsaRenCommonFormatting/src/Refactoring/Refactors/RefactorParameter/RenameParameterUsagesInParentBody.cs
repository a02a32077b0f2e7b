/*
 * Grammar handler run on every simple terminal of a routine body; it passes each one to the
 * signature action for usage renaming, except terminals that are EXEC parameters followed by a
 * command identifier.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class RenameParameterUsagesInParentBody : Refactor
    {
        public RenameParameterUsagesInParentBody(FormattingLogger logger) : base(logger)
        {
        }

        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            RefactorParameterContext refContext = globalRefactorContext as RefactorParameterContext;
            // Other global context types are ignored.
            if (refContext == null)
                return;

            TerminalToken terminalToken = token.AsTerminal;
            if (IsInExecuteProcedureStatement(terminalToken))
                return;

            refContext.ParameterAction.ProcessUsageParameter(terminalToken);
        }

        /// <summary>
        /// True when the next non-comment terminal is a SqlCommandIdentifier and the token's parent
        /// is a procedure-call parameter list or an ExecuteParameter; such tokens are not passed to
        /// ProcessUsageParameter.
        /// </summary>
        private static bool IsInExecuteProcedureStatement(TerminalToken token)
        {
            return token.NextTerminalNonComment != null
                && token.NextTerminalNonComment.Symbol.Index == (int)MsSqlGrammarEnum.SqlCommandIdentifier
                && ((token.Parent.Symbol.Index == (int)MsSqlGrammarEnum.ProceduraCallExecutionParameters)
                || (token.Parent.Symbol.Index == (int)MsSqlGrammarEnum.ExecuteParameter));
        }
    }
}
