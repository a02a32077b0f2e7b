/*
 * Formats CREATE/ALTER ROUTE by scanning the statement's direct children. A 1594 token is moved to
 * a new line and indented from the parent statement, and a 2552 option list is laid out by its
 * 2551 options. The first option sets an indent anchor at its own leftmost terminal, each later
 * option starts a new line, and a Decrement after the list closes that indent.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using System;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	///     Formatter for create alter route statement
	/// </summary>
	internal class SqlFormatterCreateAlterRouteStatement : Formatter
	{
		///<summary>
		///	Constructor
		///</summary>
		///<param></param>
		public SqlFormatterCreateAlterRouteStatement(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}


		///<summary>
		///	Format CREATE/ALTER ROUTE statement
		///</summary>
		///<param></param>
		///<returns></returns>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			// Unlike the other formatters, a non-nonterminal token is skipped silently instead of
			// raising an exception.
			var nonterminalToken = token as NonterminalToken;
			if (nonterminalToken == null)
				return;

			//Need to process WITH keyword and route option list
			for (var i = 0; i < nonterminalToken.Tokens.Length; i++)
			{
				var currentToken = nonterminalToken.Tokens[i];

				switch (currentToken.Symbol.Index)
				{
					case 1594:
						// The 1594 child is passed as a terminal, so the helper receives whatever
						// AsTerminal returns for it.
						ProcessRouteWithToken(currentToken.AsTerminal);
						break;
					case 2552:
						ProcessRouteWithOptionList(currentToken.AsNonterminal);
						break;
				}
			}
		}


		/// <summary>
		///     Process route with option list.
		/// </summary>
		/// <param name="nonterminal"></param>
		private void ProcessRouteWithOptionList(NonterminalToken nonterminal)
		{
			// Tracks whether an option has been seen yet. After the loop, it tells whether any
			// 2551 option exists.
			var isFirst = true;

			for (var i = 0; i < nonterminal.Tokens.Length; i++)
			{
				var currentToken = nonterminal.Tokens[i];

				if (currentToken.Symbol.Index == 2551)
				{
					if (isFirst)
					{
						// The first option's leftmost terminal gets an After tag with offset 0
						// relative to itself, so later options line up under that terminal.
						SqlFormatterHelper.SetIndentTag(currentToken.AsNonterminal.LeftmostTerminal, new RelativeIndentTag(currentToken.AsNonterminal.LeftmostTerminal, 0, m_options, IndentApplyType.After));
						isFirst = false;
					}
					else
					{
						// Each later option starts a new line and picks up the indent set by the
						// first one.
						SqlFormatterHelper.ShiftTokenOnNewLine(currentToken);
					}
				}
			}

			// The Decrement is added only when at least one option was found, so an empty list
			// adds no tag.
			if (!isFirst)
			{
				SqlFormatterHelper.SetIndentTag(nonterminal, new DecrementIndentTag(IndentApplyType.After));
			}
		}

		/// <summary>
		///     Process route token.
		/// </summary>
		/// <param name="token"></param>
		private void ProcessRouteWithToken(Token token)
		{
			// The line break is applied even when no parent statement is found and no indent can
			// be set.
			SqlFormatterHelper.ShiftTokenOnNewLine(token);
			var parentStatement = SqlFormatterHelper.GetParentStatement(token);

			if (parentStatement == null)
				return;

			// The token is indented by the general indent size from the parent statement. The
			// Decrement after it ends that indent.
			SqlFormatterHelper.SetIndentTag(token, new RelativeIndentTag(parentStatement, m_options.GeneralIndentSpacesCount,
				m_options, IndentApplyType.Before));

			SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
		}
	}
}
