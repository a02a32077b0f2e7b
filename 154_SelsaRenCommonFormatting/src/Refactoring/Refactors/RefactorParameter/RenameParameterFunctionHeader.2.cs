/*
 * Handles a function header or a lambda function header. It gathers the declared parameter nodes
 * into ExecutedParameters, hands them with the header to the context's ParameterAction, and marks
 * the context modified when the action reports a change. Unlike the call refactor, it makes no
 * NeedReplace check: the action runs for every token this refactor is given, with an empty list
 * when the token is neither header kind.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser.Token;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{

	internal class RenameParameterFunctionHeader : Refactor
	{		
		public RenameParameterFunctionHeader(FormattingLogger logger) : base(logger)
		{
		}
		
		protected override void Format(Token token, RefactorContext refactorContextSettings, 
			SelsaRen.Common.Refactoring.Refactors.GlobalRefactorContext globalRefactorContext)
		{
			RefactorParameterContext renameParameterContext = globalRefactorContext as RefactorParameterContext;

			List<Token> parameterList = null;
			NonterminalToken returnParameter = null;
			bool isQualifiedFunction = false;
			
			switch (token.Symbol.Index)
			{
				// Parameters are searched from the header node itself; the found list node serves
				// only as the existence check and as the list token handed to the action.
				// isQualifiedFunction is true only for this kind.
				case NonTerminals.Function_Header:
					isQualifiedFunction = true;
					returnParameter = token.AsNonterminal.FindTokenNonRecursive(NonTerminals.Parameter_Declaration_List) as NonterminalToken;					
					if (returnParameter != null)
					{
						parameterList = token.AsNonterminal.
							FindTokens(new[] { NonTerminals.Parameter_Declaration }, new[] { NonTerminals.Parameter_Declaration_List }, null);
					}
					break;
				case NonTerminals.LambdaFunction_Header:
					returnParameter = token.AsNonterminal.
						FindToken(new[] { NonTerminals.Function_Return_Parameter }, new[] { NonTerminals.Function_Return_Parameter_END }) as NonterminalToken;
					if (returnParameter != null)
					{					
						parameterList = returnParameter.AsNonterminal.FindTokens(new[] { NonTerminals.Function_Return_Parameter_Item }, new[] { NonTerminals.Function_Return_Parameter }, null);
					}
					break;
			}
			
			// With no list found, the action still runs on an empty ExecutedParameters and
			// receives a null list token whenever none was found.
			if (parameterList == null)
			{
				parameterList = new List<Token>();
			}					
			
			var executedParameters = new ExecutedParameters(parameterList, refactorContextSettings.MetadataHelper);
			if (renameParameterContext.ParameterAction.ProcessDeclareParameters(executedParameters, token.AsNonterminal,
				returnParameter, isQualifiedFunction))
			{
				renameParameterContext.Modified = true;
			}
		}		
	}
}
