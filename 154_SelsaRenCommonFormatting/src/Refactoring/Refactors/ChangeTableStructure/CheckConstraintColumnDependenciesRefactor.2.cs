/*
 * Collects the names used inside a check constraint's search condition into the shared column
 * dependency list of the global context. Format reads the search condition child of the statement
 * and gathers every name token beneath it. It skips names whose parent is a user_functions_clr
 * node and adds the simple Name part of each remaining one to ColumnsDependencies.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
	/// <summary>
	/// Used for determining column dependencies in check constraint definition statement.
	/// </summary>
	internal class CheckConstraintColumnDependenciesRefactor : Refactor
	{
		private DmlTriggerColumnDependenciesContext globalRefactorContex;
		#region Constructor


		/// <summary>
		/// Initializes a new instance of the <see cref="CheckConstraintColumnDependenciesRefactor"/> class.
		/// </summary>
		/// <param name="logger">Formatting exception logger.</param>
		public CheckConstraintColumnDependenciesRefactor(Formatting.FormattingLogger logger)
			: base(logger) { }
		

		#endregion //Constructor

		protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			// A direct cast is used, so any other context type raises InvalidCastException here
			// rather than being skipped quietly.
			globalRefactorContex = (DmlTriggerColumnDependenciesContext) globalRefactorContext;
			NonterminalToken searchConditionToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.SearchCondition) as NonterminalToken;
			
			// A constraint without a search condition contributes no dependencies.
			if(searchConditionToken == null)
			{
				return;
			}
			// The name symbol is both searched for and passed as the last argument, so a matched
			// name is taken as one unit rather than split into nested names.
			NonterminalToken[] objectToCheck = searchConditionToken.FindTokens(new[] { SQLSymbols.name }, null,
				new[] { SQLSymbols.name });

			foreach(NonterminalToken childNameToken in objectToCheck)
			{
				// A name whose parent is user_functions_clr is a function being called, not a
				// column, so it is left out.
				if (childNameToken.Parent.Symbol.Index == SQLSymbols.user_functions_clr)
				{
					continue;
				}
				// Only the Name part is stored, so a qualified reference such as T.Col adds just
				// Col.
				Refactoring.Types.ObjectName name = Refactoring.Types.ObjectName.GetObjectName(childNameToken);
				globalRefactorContex.ColumnsDependencies.Add(name.Name);
			}
		}
	}
}
