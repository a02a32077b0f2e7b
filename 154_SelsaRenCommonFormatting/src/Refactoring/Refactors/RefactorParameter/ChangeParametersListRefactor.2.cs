/*
 * Handles a statement that calls a procedure or function. It finds the called object's name and
 * its argument list in the parse tree, and records the name as a found object. When the parameter
 * helper says that object needs replacing, it wraps the arguments in ExecutedParameters and hands
 * them to the context's ParameterAction. Two statement shapes are handled: an EXECUTE statement
 * and a parenthesised function call. The parenthesis flag passed on tells the action which shape
 * it has, and a true result from the action marks the shared context as modified.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Token;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
	internal class ChangeParametersListRefactor : ObjectFound.AbstractObjectFound
	{		
		public ChangeParametersListRefactor(FormattingLogger logger) : base(logger)
		{
		}

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, 
			SelsaRen.Common.Refactoring.Refactors.GlobalRefactorContext globalRefactorContext)
		{
			RefactorParameterContext renameParameterContext = globalRefactorContext as
				RefactorParameterContext;

			NonterminalToken parametersListUsedToken = null;

			NonterminalToken functionNameToken = null;
			bool isInParenthesis = false;
			List<Token> executedParametersList = null;
			
			// Only these two symbol kinds set functionNameToken; for any other symbol it stays
			// null and the method returns before recording anything.
			switch (token.Symbol.Index)
			{
				case NonTerminals.Execute_Proc_Stat:
					functionNameToken =  token.AsNonterminal.FindTokenNonRecursive(NonTerminals.Udt_Name) as NonterminalToken;
					parametersListUsedToken =
						token.AsNonterminal.FindTokenNonRecursive(NonTerminals.Execute_Proc_Stat_Body) as NonterminalToken;
					if (parametersListUsedToken != null)
					{
						executedParametersList = parametersListUsedToken.AsNonterminal.
							FindTokens(new[] { NonTerminals.Execute_Proc_Stat_Item }, new[] { NonTerminals.Execute_Proc_Stat_Body }, null);
					}
					break;
				case NonTerminals.UdfParameters:
					// Marks the parenthesised call form; the action receives this flag as its last
					// argument.
					isInParenthesis = true;
					functionNameToken = token.AsNonterminal.FindTokenNonRecursive(NonTerminals.Udt_Name) as
						NonterminalToken;
					parametersListUsedToken =
						token.AsNonterminal.FindToken(new[] { NonTerminals.FunctionParameter_Start },
							new[] { NonTerminals.FunctionParameter_End }, null) as NonterminalToken;
					if (parametersListUsedToken != null)
					{
						executedParametersList = parametersListUsedToken.AsNonterminal.
							FindTokens(new[] { NonTerminals.FunctionParameter }, new[] { NonTerminals.FunctionParameter_Start }, null);
					}
					break;
			}

			if (functionNameToken == null)
			{
				return;
			}

			// The called name is recorded as a found object even when no replacement applies,
			// because this step runs before the NeedReplace check.
			AddObjectFound(token.AsNonterminal, functionNameToken, SqlTypes.Object);

			// A call to an object the helper does not flag leaves the tree untouched.
			if (!renameParameterContext.Helper.NeedReplace(ObjectName.GetObjectName(functionNameToken)))
			{
				return;
			}

			// An empty list is used when no argument node was found, for example a call with no
			// arguments, so the action always receives an ExecutedParameters instance;
			// parametersListUsedToken is null in that case.
			var executedParameters = executedParametersList == null ? 
				new ExecutedParameters(new List<Token>(), refactorContextSettings.MetadataHelper) : 
				new ExecutedParameters(executedParametersList, refactorContextSettings.MetadataHelper);
			if (renameParameterContext.ParameterAction.ProcessExecParameters(executedParameters, token.AsNonterminal,
				parametersListUsedToken, isInParenthesis))
			{
				// This method only sets Modified and never resets it, so one changed call is
				// enough to leave the context marked as modified.
				renameParameterContext.Modified = true;
			}
			
		}
	}
}
