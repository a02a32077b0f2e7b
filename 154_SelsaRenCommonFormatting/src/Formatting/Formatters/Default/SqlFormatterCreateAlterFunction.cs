/*
 * Formats CREATE/ALTER FUNCTION by scanning the statement's direct children once and acting on
 * known symbols. The 1282 and 1752 tokens start new lines. Inside a 2264 node, the 234, 677 and
 * 1281 keywords, the token after 234, and a 2545 expression inside a 2271 or 2272 body are each
 * moved to their own line. A 2273 argument list is put on a new line indented from an earlier
 * token, and its arguments are then broken at commas.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using System;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
	/// <summary>
	///     Formatter for CREATE and ALTER FUNCTION
	/// </summary>
	internal class SqlFormatterCreateAlterFunction : Formatter
	{
		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public SqlFormatterCreateAlterFunction(FormattingOptions options, FormattingLogger logger) : base(options, logger)
		{
		}

		#endregion

		/// <summary>
		///     Formats token
		/// </summary>
		/// <param name="token">token to format</param>
		/// <param name="formattingContext">context containing object definition parts</param>
		public override void Format(Token token, FormattingContext formattingContext)
		{
			// Only nonterminal statements can be formatted here. Anything else raises
			// InvalidArgumentException with the class name plus "1" as its identifier.
			if (!token.IsNonterminal)
				throw new InvalidArgumentException(Resource.WRONGTOKEN, token,
					GetType().Name + "1");

			Token asToken;

			for (var i = 0; i < token.AsNonterminal.Tokens.Length; i++)
			{
				asToken = token.AsNonterminal.Tokens[i];

				switch (asToken.Symbol.Index)
				{
					case 1282:
					case 1752:
						SqlFormatterHelper.ShiftTokenOnNewLine(asToken);
						break;
					//Version for FunctionBodyAndArgumentsSpecification
					case 2264:
						//Find BEGIN
						if (asToken.IsNonterminal)
						{
							// Only the direct children of the 2264 node are searched, so keywords
							// nested deeper are not moved.
							var beginKeyword =
								asToken.AsNonterminal.FindTokenNonRecursive(234);

							if (beginKeyword != null)
							{
								SqlFormatterHelper.ShiftTokenOnNewLine(beginKeyword);

								// The first token after the opening keyword also starts a new
								// line, so the body does not continue on the keyword's line.
								if (beginKeyword.Next != null)
									SqlFormatterHelper.ShiftTokenOnNewLine(beginKeyword.Next);
							}

							//Find END
							var endKeyword = asToken.AsNonterminal.FindTokenNonRecursive(677);
							if (endKeyword != null)
								SqlFormatterHelper.ShiftTokenOnNewLine(endKeyword);

							var returnKeyword = asToken.AsNonterminal.FindTokenNonRecursive(1281);
							if (returnKeyword != null)
								SqlFormatterHelper.ShiftTokenOnNewLine(returnKeyword);

							//Find function body
							var funcBody = asToken.AsNonterminal.FindTokenNonRecursive(
								new[] {2271, 2272});

							// The expression is looked up only in a nonterminal body of symbol
							// 2271 or 2272, among that body's direct children.
							if (funcBody != null && funcBody.IsNonterminal)
							{
								var bodyExpression =
									funcBody.AsNonterminal.FindTokenNonRecursive(2545);
								if (bodyExpression != null)
									SqlFormatterHelper.ShiftTokenOnNewLine(bodyExpression);
							}
						}
						break;
					//GrammarFunctionArgumentList symbol
					case 2273:
						SqlFormatterHelper.ShiftTokenOnNewLine(asToken);

						//Set indent option and decrement indent
						var parentStatement = asToken.PreviousNonComment(2);
						// The list is indented by the general indent size from the non-comment
						// token two positions back, returned by PreviousNonComment(2). The
						// Decrement tag after the list ends that indent.
						SqlFormatterHelper.SetIndentTag(asToken, new RelativeIndentTag(parentStatement,
							m_options.GeneralIndentSpacesCount,
							m_options, IndentApplyType.Before));
						SqlFormatterHelper.SetIndentTag(asToken, new DecrementIndentTag(IndentApplyType.After));

						//Find argument
						var argument = asToken.AsNonterminal.FindTokenNonRecursive(2266);

						//Set indent and decrement indent
						SqlFormatterHelper.SetIndentTag(argument,
							new RelativeIndentTag(asToken, 5, m_options,
							IndentApplyType.Before));
						// The argument was just given a fixed offset of 5 from the list token
						// rather than an option value, and the Decrement tag ends it after the
						// argument. Comma breaking then splits the argument's elements onto
						// separate lines.
						SqlFormatterHelper.SetIndentTag(argument, new DecrementIndentTag(IndentApplyType.After));

						//Shift by comma
						if (argument != null)
							SqlFormatterHelper.ShiftListElementByComma(argument.AsNonterminal);
						break;
				}
			}
		}
	}
}
