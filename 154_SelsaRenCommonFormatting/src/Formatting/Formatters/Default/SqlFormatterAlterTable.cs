/*
 * Attaches indent tags to a statement node and to some of its parts so that a later layout pass
 * can place them. Format opens a relative indent at the child with symbol 1470. It then passes the
 * child 1736 to ProcessAlterTableClause, which can close that indent early at child 51 and clear
 * the isIndentSet flag through its ref parameter. ProcessAddOptionList tags each 1734 and 2653
 * entry. Each opening tag is paired with a DecrementIndentTag, set either After the same token or
 * Before a later one, so opens and closes stay balanced.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	internal class SqlFormatterAlterTable : Formatter
	{
		public SqlFormatterAlterTable(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}

		public override void Format(Token token, FormattingContext formattingContext)
		{
			// Stays 0 when there is no 1470 child, so option entries later get an
			// IncrementIndentTag of zero spaces.
			int mainAlign = 0;
			// Records whether the indent opened here still needs a closing decrement at the end of
			// Format.
			bool isIndentSet = false;

			Token objNameToken = token.AsNonterminal.FindTokenNonRecursive(1470);
			if (objNameToken != null)
			{
				mainAlign = m_options.GeneralIndentSpacesCount;
				SqlFormatterHelper.SetIndentTag(objNameToken, new RelativeIndentTag(token, mainAlign, m_options, IndentApplyType.Before));
				isIndentSet = true;
			}

			var list = token.AsNonterminal.FindTokenNonRecursive(1736);
			if (list != null)
				ProcessAlterTableClause(list, mainAlign, ref isIndentSet);

			// Closes the indent only if ProcessAlterTableClause has not already closed it with a
			// Before decrement at child 51, so the indent is never closed twice.
			if (isIndentSet)
				SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
		}

		/// <summary>
		/// The first non-comment terminal of each 1734 expression is indented by mainAlign and
		/// closed right after. Each 2653 option that has a 2647 ancestor aligns, together with its
		/// first terminal, to that ancestor's first terminal at offset 0. Options without such an
		/// ancestor fall back to an increment of mainAlign.
		/// </summary>
		private void ProcessAddOptionList(Token optionListToken, int mainAlign)
		{
			foreach (Token expr in optionListToken.AsNonterminal.FindTokens(1734))
			{
				var firstTerm = expr.AsNonterminal.LeftmostTerminalNonComment;
				SqlFormatterHelper.SetIndentTag(firstTerm,
					new IncrementIndentTag(mainAlign, IndentApplyType.Before));
				SqlFormatterHelper.SetIndentTag(firstTerm, new DecrementIndentTag(IndentApplyType.After));
			}

			foreach (Token alterTableOption in optionListToken.AsNonterminal.FindTokens(2653))
			{
				var optionParent = alterTableOption.FindParent(2647);
				Token firstOptionTerm = optionParent?.AsNonterminal.LeftmostTerminalNonComment;
				if (firstOptionTerm == null)
				{
					SqlFormatterHelper.SetIndentTag(alterTableOption,
						new IncrementIndentTag(mainAlign, IndentApplyType.Before));
				}
				else
				{
					SqlFormatterHelper.SetIndentTag(alterTableOption,
						new RelativeIndentTag(firstOptionTerm, 0, m_options, IndentApplyType.Before));
				}

				var term = alterTableOption.AsNonterminal.LeftmostTerminalNonComment;
				if (firstOptionTerm == null)
				{
					SqlFormatterHelper.SetIndentTag(term,
						new IncrementIndentTag(mainAlign, IndentApplyType.Before));
				}
				else
				{
					SqlFormatterHelper.SetIndentTag(term,
						new RelativeIndentTag(firstOptionTerm, 0, m_options, IndentApplyType.Before));
				}
				// Two indents were opened above, one on the option and one on its first terminal,
				// so two closes are needed.
				SqlFormatterHelper.SetIndentTag(term, new DecrementIndentTag(IndentApplyType.After));
				SqlFormatterHelper.SetIndentTag(alterTableOption, new DecrementIndentTag(IndentApplyType.After));
			}
		}
		/// <summary>
		/// A 51 child closes the outer indent before itself. A 1594 child gets its own indent for
		/// its span only. A 1735 child is passed on with the caller's mainAlign.
		/// </summary>
		private void ProcessAlterTableClause(Token alterTableClause, int mainAlign, ref bool isIndentSet)
		{
			var operation = alterTableClause.AsNonterminal.FindTokenNonRecursive(51);
			if (operation != null)
			{
				SqlFormatterHelper.SetIndentTag(operation,
					new DecrementIndentTag(IndentApplyType.Before));
				isIndentSet = false;
			}

			var targetList = alterTableClause.AsNonterminal.FindTokenNonRecursive(1594);
			if (targetList != null)
			{
				// Uses GeneralIndentSpacesCount directly rather than mainAlign, so this indent is
				// applied even when no 1470 child was found.
				SqlFormatterHelper.SetIndentTag(targetList,
					new IncrementIndentTag(m_options.GeneralIndentSpacesCount, IndentApplyType.Before));
				SqlFormatterHelper.SetIndentTag(targetList,
					new DecrementIndentTag(IndentApplyType.After));
			}

			var optionList = alterTableClause.AsNonterminal.FindTokenNonRecursive(1735);
			if (optionList != null)
				ProcessAddOptionList(optionList, mainAlign);
		}
	}
}
