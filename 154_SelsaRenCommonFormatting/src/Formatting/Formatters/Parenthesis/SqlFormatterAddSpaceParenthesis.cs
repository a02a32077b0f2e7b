/*
 * Adds single spaces around parentheses as set in the parenthesis options for each parenthesis
 * type. For '(', it can add a space before it when it does not start a line, and a space after it
 * unless a single-line comment follows. For ')', it does nothing when the parenthesis starts a
 * line; otherwise it can add a space before it unless the parentheses are empty, and a space after
 * it unless a semicolon, comma or dot follows. A space before a token that already starts a line
 * is put in front of its existing leading text, so the line break is kept.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis
{
    /// <summary>
    /// SqlFormatterAddSpaceParenthesis
    /// </summary>
    internal class SqlFormatterAddSpaceParenthesis : Formatter
	{
		/// <inheritdoc />
		public SqlFormatterAddSpaceParenthesis(FormattingOptions options, FormattingLogger logger)
			: base(options, logger)
		{
		}

		/// <inheritdoc />
		public override void Format(Token token, FormattingContext formattingContext)
		{
			// Any token that is not a terminal '(' or ')' raises the wrong-token exception.
			if ((token.IsTerminal) &&
			   ((token.Symbol.Index == TSqlSymbols.LPAREN) ||
			    (token.Symbol.Index == TSqlSymbols.RPAREN)))
			{
				ParenthesisTypes parenthesisType = ParenthesisTypes.Nothing;

				// With no parent, IsFormatParenthesis is not called and the type stays Nothing, so
				// the options for Nothing are used.
				if ((token.Parent == null) ||
					(!ParenthesisHelper.IsFormatParenthesis(token, m_options, out parenthesisType)))
				{
					// Of the parentheses that are not formatted, only those of type SqlType stop
					// here; the others still use the options for their reported type.
					if (parenthesisType == ParenthesisTypes.SqlType)
					{
						return;
					}
				}

				ParenthesisTypeOptions parenthesisOptions = m_options.ParenthesisOptions.Get(parenthesisType);

				switch (token.Symbol.Index)
				{
					case TSqlSymbols.LPAREN:
						{
							// add space before
							if ((parenthesisOptions.FormatParenthesisOnOff) &&
							    (parenthesisOptions.AddSpaceOutsideParenthesis))
                            {
                                // Nothing is added at the start of a line or before the first
                                // terminal of the text.
                                if (!SqlFormatterHelper.IsTokenOnNewLine(token.AsTerminal, true) && 
                                    token.AsTerminal.PreviousTerminalNonComment != null)
                                {   
                                    token.PrecedingGarbage.Initialize(SqlFormatterHelper.SpaceString);
                                }
                            }
							
							if ((parenthesisOptions.FormatParenthesisOnOff) &&
							    (parenthesisOptions.AddSpaceInsideParenthesis))
							{
								if ((token.Parent != null) &&
								    (token.Parent.Symbol.Index == TSqlSymbols.subselect_expression))
								{
									// For a subselect the space goes into the '(' token's own
									// following text, not before the next token.
									token.FollowingGarbage.Initialize(SqlFormatterHelper.SpaceString);
								}
								else
								{
									// add space inside if not a single line comment
									TerminalToken terminalAfter = token.AsTerminal.NextTerminalNonComment;
									// This is the terminal directly before the next code token,
									// which is a comment when one sits between them.
									TerminalToken terminalAfter2 = terminalAfter?.PreviousTerminal;

									if (!(terminalAfter2 != null &&
											terminalAfter2.IsComment &&
											terminalAfter2.AsComment.IsSingleline) &&
										terminalAfter != null)
									{
										// On a new line the space is put in front of the existing
										// text, so a leading "\n  " becomes " \n  "; otherwise the
										// whole leading text becomes one space.
										terminalAfter.PrecedingGarbage.Initialize(
											(SqlFormatterHelper.IsTokenOnNewLine(terminalAfter, true))
												? string.Format(CultureInfo.InvariantCulture, "{0}{1}",
													SqlFormatterHelper.SpaceString, terminalAfter.PrecedingGarbage.Text)
												: SqlFormatterHelper.SpaceString);
									}
								}
							}
							
							break;
						}
					case TSqlSymbols.RPAREN:
						{
							if (!SqlFormatterHelper.IsTokenOnNewLine(token.AsTerminal, true))
							{
								// add space before
								if ((parenthesisOptions.FormatParenthesisOnOff) &&
								    (parenthesisOptions.AddSpaceInsideParenthesis))
								{
									TerminalToken terminalBefore = token.AsTerminal.PreviousTerminalNonComment;
									// Leaves an empty "()" without an inner space.
									if ((terminalBefore != null) && (terminalBefore.Symbol.Index != TSqlSymbols.LPAREN))
									{
										token.PrecedingGarbage.Initialize(SqlFormatterHelper.SpaceString);
									}
								}

								// add space after
								if ((parenthesisOptions.FormatParenthesisOnOff) &&
								    (parenthesisOptions.AddSpaceOutsideParenthesis))
								{
									TerminalToken terminalAfter = token.AsTerminal.NextTerminalNonComment;
									// Keeps ")," and ");" and ")." tight, and adds nothing at the
									// end of the text.
									if ((terminalAfter != null) &&
									    (terminalAfter.Symbol.Index != TSqlSymbols.SEMI) &&
									    (terminalAfter.Symbol.Index != TSqlSymbols.COMMA) &&
									    (terminalAfter.Symbol.Index != TSqlSymbols.DOT))
									{
										terminalAfter.PrecedingGarbage.Initialize(
											SqlFormatterHelper.IsTokenOnNewLine(terminalAfter, true)
												? string.Format(CultureInfo.InvariantCulture, "{0}{1}",
													SqlFormatterHelper.SpaceString, terminalAfter.PrecedingGarbage.Text)
													: SqlFormatterHelper.SpaceString);
									}
								}
							}

							break;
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
