/*
 * Reports objects referenced by an EXECUTE statement. The first name child is recorded as a
 * procedure. Each variable assignment in a name_assignment_list_clr is then checked, and its name
 * is recorded as a function, view or table when a NULL literal is found.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Search Execute statements for object dependencies.
	/// </summary>
	internal class ExecuteObjectFound : AbstractObjectFound
	{
	
		public ExecuteObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// The executed module is the first direct name child.
			Token nameToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name);
			if (nameToken != null)
			{
				AddObjectFound(token.AsNonterminal, nameToken, SqlTypes.Procedure);
			}

			nameToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.name_assignment_list_clr);
			if (nameToken != null)
			{
				// The search goes through variable_assignment_list_clr nesting, so every
				// assignment in the list is visited.
				NonterminalToken[] nameAssignmentArray = nameToken.AsNonterminal.FindTokens(new[] { SQLSymbols.variable_assignment_clr },
					new[] { SQLSymbols.variable_assignment_list_clr }, null);
				foreach (NonterminalToken nameAssignment in nameAssignmentArray)
				{
					 nameToken = nameAssignment.FindTokenNonRecursive(SQLSymbols.name);
					 if (nameToken != null)
					 {
						 SqlTypes objectType = SqlTypes.None;

						// The search looks for the first NULL or string literal in the assignment;
						// only NULL leads to a recorded object.
						if (nameAssignment.FindTokenNonRecursive(SQLSymbols.NullLiteral, SQLSymbols.StringLiteral).Symbol.Index ==
								SQLSymbols.NullLiteral)
						{
							objectType = SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table;
						}
						// A string literal leaves the type None, so that name is skipped.
						if (objectType != SqlTypes.None)
						{
							AddObjectFound(token.AsNonterminal, nameToken, objectType);
						}
					 }
				}
			}
		}
	}
}
