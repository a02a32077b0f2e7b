/*
 * Passes each terminal token in a body to the context's ParameterAction as a possible parameter
 * usage. It does nothing when the context is not a parameter context, and it skips a name written
 * as the left side of a named argument in an EXECUTE statement.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Token;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
	internal class RenameParameterUsagesInParentBody : Refactor
	{		
		public RenameParameterUsagesInParentBody(FormattingLogger logger) : base(logger)
		{
		}

		protected override void Format(Token token, RefactorContext refactorContextSettings, 
			SelsaRen.Common.Refactoring.Refactors.GlobalRefactorContext globalRefactorContext)
		{
			RefactorParameterContext renameParameterGlobalContext = globalRefactorContext as RefactorParameterContext;
			if (renameParameterGlobalContext == null)
			{
				return;
			}
			
			TerminalToken terminalToken = token.AsTerminal;

			if (IsInExecuteProcedureStatement(terminalToken))
			{
				return;
			}

			// The action's result is ignored here, so usage replacements never set Modified
			// through this refactor.
			renameParameterGlobalContext.ParameterAction.ProcessUsageParameter(terminalToken);			
		}

		private static bool IsInExecuteProcedureStatement(TerminalToken token)
		{
			return  token.NextTerminalNonComment != null && 
				token.NextTerminalNonComment.Symbol.Index == Terminals.Equals &&
				(token.Parent.Symbol.Index == NonTerminals.Execute_Proc_Stat 
				|| token.Parent.Symbol.Index == NonTerminals.Execute_Proc_Stat_Item);
		}		
	}
}
