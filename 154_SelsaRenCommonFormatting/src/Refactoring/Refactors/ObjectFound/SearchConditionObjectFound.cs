/*
 * Reports objects used inside the search condition child of a statement by handing that child to
 * FormatExpression from the base class.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Refactor class for representing the object dependencies in the SearchCondition
	/// token.
	/// </summary>
	internal class SearchConditionObjectFound : ExpressionObjectFound
	{
	
		public SearchConditionObjectFound(Formatting.FormattingLogger logger)
			: base(logger) { }

		protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			Token searchConditionToken = token.AsNonterminal.FindTokenNonRecursive(SQLSymbols.SearchCondition);
			// Statements without a search condition are skipped.
			if (searchConditionToken != null)
			{
				FormatExpression(searchConditionToken);
			}
		}
	}
}
