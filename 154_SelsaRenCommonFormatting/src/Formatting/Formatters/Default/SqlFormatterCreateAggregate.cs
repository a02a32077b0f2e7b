/*
 * Walks the direct children of a CREATE/ALTER AGGREGATE node once, left to right, breaking lines
 * before the 705 and 1282 keywords. It sets a single space before commas and before 2616
 * identifier lists. Every 2398 name is passed to the object-name helper, and each one after the
 * first is also moved to a new line. Those later names are indented from the 705 token.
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
	///     Formatter for CREATE/ALTER AGGREGATE statement
	/// </summary>
	internal class SqlFormatterCreateAggregate : Formatter
	{
		#region Constructors

		/// <summary>
		///     Default constructor
		/// </summary>
		/// <param name="options"></param>
		/// <param name="logger"></param>
		internal SqlFormatterCreateAggregate(FormattingOptions options, FormattingLogger logger) : base(options, logger)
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
			ProcessTokenCreateAggregate(token.AsNonterminal);
		}

		/// <summary>
		///     Process the token
		/// </summary>
		/// <param name="token">Token to be processed</param>
		private void ProcessTokenCreateAggregate(NonterminalToken token)
		{
			// Despite its name, this flag becomes true once the first 2398 name has been seen. The
			// first name stays on the CREATE line, and later names are moved.
			var isFirstToken = false;
			Token createToken = null;

			for (var i = 0; i < token.Tokens.Length; i++)
			{
				var currentToken = token.Tokens[i];

				switch (currentToken.Symbol.Index)
				{
					//CREATE keyword
					case 705:
						SqlFormatterHelper.ShiftTokenOnNewLine(currentToken);
						// Recorded for the indent of later names, so the indent is only applied
						// when 705 appears before them in the child list.
						createToken = currentToken;
						break;
					//RETURNS keyword
					case 1282:
						SqlFormatterHelper.ShiftTokenOnNewLine(currentToken);
						break;
					//Comma
					case 16:
						// Replaces whatever preceded the comma with one space.
						currentToken.PrecedingGarbage.Initialize(" ");
						break;
					//Identifier symbol
					case 2398:
						if (isFirstToken)
						{
							SqlFormatterHelper.ShiftTokenOnNewLine(currentToken);

							if (createToken != null)
							{
								// The name is indented by the general indent size from CREATE. The
								// Decrement tag after it ends that indent, so it does not carry
								// onto the lines that follow.
								SqlFormatterHelper.SetIndentTag(currentToken,
									new RelativeIndentTag(createToken, m_options.GeneralIndentSpacesCount,
										m_options, IndentApplyType.Before));
								SqlFormatterHelper.SetIndentTag(currentToken, new DecrementIndentTag(IndentApplyType.After));
							}
						}
						else
							isFirstToken = true;

						// Runs for every name, the first included, after any line break and indent
						// have been set.
						SqlFormatterHelper.ProcessTokenObjectName(currentToken);
						break;
					//Identifier list symbol
					case 2616:
						((Token)currentToken.AsNonterminal.LeftmostTerminal).PrecedingGarbage.Initialize(" ");
						((Token)currentToken.AsNonterminal.LeftmostTerminalNonComment).PrecedingGarbage.Initialize(" ");
						break;
				}
			}
		}
	}
}
