using System;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.InsertStatement
{
	/// <summary>
	/// Checker for Transact-SQL query and provide to the INSERT statement with EXECUTE statement
	/// </summary>
	internal class InsertWithExecuteChecker : Checker
	{
		/// <summary>
		/// Runs the check
		/// </summary>
		/// <param name="token">The token for check</param>
		/// <param name="context">The check context</param>
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
				throw new ArgumentNullException("token");
			if (context == null)
				throw new ArgumentNullException("context");

			// The check runs only for Azure SQL Database, and only when a variable appears inside
			// the EXECUTE part of the INSERT.
			if (context.MetadataHelper.ServerVersion == SelsaRen.Common.Formatting.Refactoring.Enums.ServerVersion.Azure11 || context.MetadataHelper.ServerVersion == SelsaRen.Common.Formatting.Refactoring.Enums.ServerVersion.Azure12)
			{
				var execToken = token.AsNonterminal.FindTokenNonRecursive(SymbolType.ExecuteStatementSelect);
				if (execToken == null || execToken.AsNonterminal.FindToken((int)SymbolType.Variable) == null)
					return;
				// The error is placed on the EXECUTE keyword, not on the whole statement.
				var executeToken = token.AsNonterminal.FindToken((int)SymbolType.Execute);
				if (executeToken != null)
					context.Highlighter.AddError(new SyntaxError(Resource.ERROREXECUTEININSERT, executeToken));
			}
		}
	}
}
