/*
 * Indents each 2478 statement directly under a condition-flow node relative to that node, by the
 * condition-body indent size or by 0 when that option is off.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using System;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	///     Process Condition Flow statement.
	/// </summary>
	internal class SqlFormatterConditionFlow : Formatter
	{
		/// <summary>
		///     Constructor.
		/// </summary>
		public SqlFormatterConditionFlow(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}

		/// <summary>
		///     Formatting Condition Flow statement.
		/// </summary>
		/// <returns></returns>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			var conditionFlowStatementList =
				token.AsNonterminal.FindTokensNonRecursive(2478);

			// Statements whose first non-comment terminal has symbol 234 are skipped. These are
			// the ones the existing comments elsewhere call BEGIN, which the BEGIN...END formatter
			// places itself.
			foreach (var conditionFlowStatement in conditionFlowStatementList)
				if (conditionFlowStatementList != null &&
					((Token)conditionFlowStatement.AsNonterminal.LeftmostTerminalNonComment).Symbol.Index !=
					234)
					SqlFormatterHelper.SetIndentTag(conditionFlowStatement,
						new RelativeIndentTag(token, m_options.ConditionBodyStatementIndent ? m_options.ConditionBodyStatementIndentSize : 0,
							m_options, IndentApplyType.Before));
		}
	}
}
