/*
 * Moves a closing parenthesis onto a new line and indents it when the options for its parenthesis
 * type turn this on. The indent tag depends on ClosingParenthesisNewLineIndentType. It can align
 * to the end of the previous line or with the opening parenthesis, use keyword level 1, or use a
 * fixed size relative to the parent statement. A decrement tag is added after the parenthesis
 * whenever an indent tag was set. Parentheses that IsFormatParenthesis rejects, or that have no
 * parent, are left unchanged.
 */
using System;
using System.Diagnostics;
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
    /// SqlFormatterClosingParenthesisPlacement
    /// </summary>
    internal class SqlFormatterClosingParenthesisPlacement : Formatter
	{
		/// <inheritdoc />
		public SqlFormatterClosingParenthesisPlacement(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}

		/// <inheritdoc />
		public override void Format(Token token, FormattingContext formattingContext)
		{
			if ((token.IsTerminal) && (token.Symbol.Index == TSqlSymbols.RPAREN))
			{
				ParenthesisTypes parenthesisType = ParenthesisTypes.Nothing;

				if ((token.Parent != null) && 
					(ParenthesisHelper.IsFormatParenthesis(token, m_options, out parenthesisType)))
				{
					ParenthesisTypeOptions parenthesisOptions = m_options.ParenthesisOptions.Get(parenthesisType);  

					if ((parenthesisOptions.FormatParenthesisOnOff) && 
						(parenthesisOptions.ClosingParenthesisMoveToNewLineOnOff))
					{
						if (parenthesisOptions.DontFormatIfNested)
						{
							// Walks up to the root so that ParentParenthesis searches the whole
							// tree.
							Token statement = token;
							while (statement.Parent != null) 
							{
								statement = statement.Parent;
							}

							// With DontFormatIfNested set, the parenthesis is left unchanged when
							// no enclosing parenthesis is found.
							if (ParenthesisHelper.ParentParenthesis(statement, token) == null)
							{
								return;
							}
						}
						
						if (parenthesisOptions.FormatParenthesisOnOff)
						{
							Token parentStatement = token.Parent.GetParentStatement();

							// The result is only checked for null in the Fixed case; the indent
							// there is measured from parentStatement.
							Token referenceToken = ParenthesisHelper.ParentTokenForParenthesis(token, parentStatement, parenthesisType, parenthesisOptions.OpeningParenthesisMoveToNewLineOnOff);

							IndentTagBase indentTag = null;
							switch (parenthesisOptions.ClosingParenthesisNewLineIndentType)
							{
								case ClosingParenthesisIndentType.AlignToEndOfPreviousLine:
									{
										// PreviousTerminal may be a comment; its text length is
										// the offset, so a preceding "name" gives 4.
										TerminalToken prevToken = token.AsTerminal.PreviousTerminal;
										int addition = prevToken.Text.Length;

										indentTag = new NewLineRelativeParenthesisIndentTag(token, prevToken,
											addition,
											parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
											m_options, IndentApplyType.Before);
										break;
									}
								case ClosingParenthesisIndentType.AlignWithOpeningParenthesis:
									{
										Token opening = ParenthesisHelper.GetOpeningParenthesis(token);

										// The assertion acts only in debug builds; in a release
										// build a missing opening parenthesis just leaves
										// indentTag null.
										Debug.Assert(opening != null, "opening != null");
										if (opening != null)
										{
											indentTag = new NewLineRelativeParenthesisIndentTag(token, opening,
												0,
												parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
												m_options, IndentApplyType.Before);
										}

										break;
									}
								case ClosingParenthesisIndentType.IndentWithKeyword:
									{
										indentTag = new NewLineKeywordParenthesisIndentTag(token, 
											1,
											parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
											IndentApplyType.Before);

										break;
									}
								case ClosingParenthesisIndentType.Fixed:
									{
										// Without a reference token no tag is set, so the
										// parenthesis is not moved.
										if (referenceToken != null)
										{
											indentTag = new NewLineRelativeParenthesisIndentTag(token, 
												parentStatement, 
												parenthesisOptions.ClosingParenthesisMoveToNewLineIndentSize, 
												parenthesisOptions.DontMoveToNewLineIfNoNewLinesInBetween,
												m_options, IndentApplyType.Before);
										}

										break;
									}
							}

							// The indent and the decrement after it are always added together, and
							// neither is added when no case produced a tag.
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
	}
}
