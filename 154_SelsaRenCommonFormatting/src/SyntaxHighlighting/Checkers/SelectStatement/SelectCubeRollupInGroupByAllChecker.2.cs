using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Grammars;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement
{
	/// <summary>
	/// Checks if <see cref="SqlGrammar.Terminal.ALL"/> is in the <see cref="SqlGrammar.Nonterminal.GroupByClause"/> with 
	/// <see cref="SqlGrammar.Terminal.ROLLUP"/> or <see cref="SqlGrammar.Terminal.CUBE"/><para></para>
	/// Example:
	/// <code>
	/// SELECT Department, Role, SUM(Salary) 
	/// AS total_salaries 
	/// FROM Employee
	/// GROUP BY ALL CUBE (Department, Role);
	/// </code>
	/// </summary>
	internal class SelectCubeRollupInGroupByAllChecker : Checker
	{
		/// <summary>
		/// Only direct children of the GROUP BY clause are examined, so ALL and CUBE or ROLLUP must
		/// sit at that level. One error is raised, on the first CUBE or ROLLUP found.
		/// </summary>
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

			Token selectOrOrderByStatement = token.AsNonterminal.FindTokenNonRecursive(2486);
			if (selectOrOrderByStatement == null)
				return;

			Token groupByClause = selectOrOrderByStatement.AsNonterminal.FindTokenNonRecursive((int)SqlGrammar.Nonterminal.GroupByClause);
			// An empty nonterminal means the optional clause was not written.
			if (groupByClause == null || groupByClause.AsNonterminal.Empty)
				return;

			if (groupByClause.AsNonterminal.FindTokenNonRecursive((int)SqlGrammar.Terminal.ALL) == null)
				return;

			Token cubeRollup = groupByClause.AsNonterminal.FindTokenNonRecursive((int)SqlGrammar.Terminal.CUBE, (int)SqlGrammar.Terminal.ROLLUP);
			if (cubeRollup == null)
				return;

			context.Highlighter.AddError(new SyntaxError(Resource.ERRORCUBEROLLUPINGROUPBYALL, cubeRollup));
		}
	}
}
