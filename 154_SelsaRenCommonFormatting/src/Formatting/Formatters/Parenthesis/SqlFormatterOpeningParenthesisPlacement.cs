/*
 * Moves an opening parenthesis and, separately, the code just inside it onto new lines, with
 * indents set by the options for the parenthesis type. After the type and the DontFormatIfNested
 * checks, the code inside is handled first by FormatCodeBetweenParenthesis. It is skipped when it
 * begins with another '('. The opening parenthesis then gets its own tag: same position, keyword
 * level 1, or a fixed size relative to the parent statement. Each tag is paired with a decrement
 * tag after the same token.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis
{
    /// <summary>
    /// SqlFormatterOpeningParenthesisPlacement
    /// </summary>
    internal class SqlFormatterOpeningParenthesisPlacement : Formatter
	{
		/// <inheritdoc />
		public SqlFormatterOpeningParenthesisPlacement(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}

		/// <inheritdoc />
		public override void Format(Token token, FormattingContext formattingContext)
		{
			if ((token.IsTerminal) && (token.Symbol.Index == TSqlSymbols.LPAREN))
			{
				ParenthesisTypes parenthesisType = ParenthesisTypes.Nothing;

				if ((token.Parent != null) &&
					(ParenthesisHelper.IsFormatParenthesis(token, m_options, out parenthesisType)))
				{
					ParenthesisTypeOptions parenthesisOptions = m_options.ParenthesisOptions.Get(parenthesisType);

					if (parenthesisOptions.FormatParenthesisOnOff)
					{
						if (parenthesisOptions.DontFormatIfNested)
                        {
                            // Climbs to the root so that ParentParenthesis searches the whole
                            // tree.
                            Token statement = token;
                            while (statement.Parent != null)
                            {
                                statement = statement.Parent;
                            }

                            // With DontFormatIfNested set, a parenthesis with no enclosing
                            // parenthesis found from the root is left unchanged.
                            if (ParenthesisHelper.ParentParenthesis(statement, token) == null)
                            {
                                return;
                            }
                        }

                        Token parentStatement = token.Parent.GetParentStatement();

						// [parent]statement_query_expresion_with_parentheses
						Token parent = ParenthesisHelper.ParentTokenForParenthesis(token, parentStatement, parenthesisType, parenthesisOptions.OpeningParenthesisMoveToNewLineOnOff);

						Token betweenCodeToken;
						// The helper reports whether the inner code should be formatted and
						// returns its first token, which may be a terminal or a nonterminal.
						bool hasCodeBetween = ParenthesisHelper.IsFormatCodeBetween(token, m_options, out betweenCodeToken);

						if ((betweenCodeToken != null) && 
							(hasCodeBetween) &&
							(parenthesisOptions.CodeBetweenParenthesisMoveToNewLineOnOff))
						{
							bool isEmpty = false;

							// Only one of these is non-null; together they decide whether the
							// inner code starts with '('.
							TerminalToken betweenTerminalCodeToken = betweenCodeToken.AsTerminal;
							NonterminalToken betweenNonterminalCodeToken = betweenCodeToken.AsNonterminal;
							if (betweenTerminalCodeToken != null)
							{
								if (betweenTerminalCodeToken.Symbol.Index == TSqlSymbols.LPAREN)
								{
									// Inner code that is itself '(' counts as empty, so
									// FormatCodeBetweenParenthesis is not called and no inner line
									// break is added.
									isEmpty = true;
								}
							}
							else if (betweenNonterminalCodeToken?.LeftmostTerminal.Symbol.Index == TSqlSymbols.LPAREN)
							{
								isEmpty = true;
							}
							
							if (!isEmpty)
							{
								// Runs before the parenthesis's own tags are set, so the inner
								// code's tags come first.
								FormatCodeBetweenParenthesis(parenthesisOptions, token, betweenCodeToken);
							}
						}

						if (parenthesisOptions.OpeningParenthesisMoveToNewLineOnOff)
						{
							// When the reference found is another '(' and inner code is also
							// moved, the lookup is repeated from that parenthesis to reach the
							// token above it.
							if ((parenthesisOptions.CodeBetweenParenthesisMoveToNewLineOnOff) && 
								(parent != null) && (parent.Symbol.Index == TSqlSymbols.LPAREN))
							{
								parent = ParenthesisHelper.ParentTokenForParenthesis(token, parent,
									parenthesisType, parenthesisOptions.OpeningParenthesisMoveToNewLineOnOff);
							}

							IndentTagBase indentTag = null;
							switch (parenthesisOptions.OpeningParenthesisNewLineIndentType)
							{
								case OpeningParenthesisIndentType.PlaceAtSamePosition:
									{
										indentTag = new NewLineAtSamePositionParenthesisIndentTag(token, 
											m_options,
											parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
											IndentApplyType.Before);
										break;
									}
								case OpeningParenthesisIndentType.AlignWithKeyword:
									{
										indentTag = new NewLineKeywordParenthesisIndentTag(token,
											1,
											parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
											IndentApplyType.Before);
										break;
									}
								case OpeningParenthesisIndentType.Fixed:
									{
										// parent only decides whether a tag is made; the indent is
										// measured from parentStatement.
										if (parent != null)
										{
											indentTag = new NewLineRelativeParenthesisIndentTag(token, parentStatement,
												parenthesisOptions.OpeningParenthesisMoveToNewLineIndentSize, 
												parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
												m_options, IndentApplyType.Before);
										}

										break;
									}
							}

							// The indent and the decrement after it are always added together, and
							// neither is added for an indent type with no case here.
							if (indentTag != null)
							{
								SqlFormatterHelper.SetIndentTag(token, indentTag);
								SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
							}
						}
					}
				}
			}
			else
			{
				throw new InvalidArgumentException(
					Resource.WRONGTOKEN, token, GetType().Name + "1");
			}
		}

		/// <summary>
		/// Tags the first inner token by CodeBetweenParenthesisNewLineIndentType; only the Fixed
		/// case measures from the opening parenthesis, using the code-between indent size.
		/// </summary>
		private void FormatCodeBetweenParenthesis(ParenthesisTypeOptions parenthesisOptions, 
			Token openingParenthesis, Token betweenCodeToken)
		{
			IndentTagBase indentTag = null;
			switch (parenthesisOptions.CodeBetweenParenthesisNewLineIndentType)
			{
				case CodeWithinParenthesisIndentType.PlaceAtSamePosition:
					{
						indentTag = new NewLineAtSamePositionParenthesisIndentTag(betweenCodeToken, m_options, parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween, IndentApplyType.Before);
						break;
					}
				case CodeWithinParenthesisIndentType.AlignWithKeyword:
					{
						indentTag = new NewLineKeywordParenthesisIndentTag(betweenCodeToken, 1, 
							parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween, IndentApplyType.Before);
						break;
					}
				case CodeWithinParenthesisIndentType.Fixed:
					{
						indentTag = new NewLineRelativeParenthesisIndentTag(betweenCodeToken, openingParenthesis, 
							parenthesisOptions.CodeBetweenParenthesisMoveToNewLineIndentSize, 
							parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
							m_options, IndentApplyType.Before);
						break;
					}
			}

			// As with the parenthesis itself, the indent and its decrement are added together on
			// the inner token, and neither is added when no case matched.
			if (indentTag != null)
			{
				SqlFormatterHelper.SetIndentTag(betweenCodeToken, indentTag);
				SqlFormatterHelper.SetIndentTag(betweenCodeToken, new DecrementIndentTag(IndentApplyType.After));
			}
		}
	}
}
