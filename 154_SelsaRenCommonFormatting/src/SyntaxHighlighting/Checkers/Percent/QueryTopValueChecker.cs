using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Percent
{
	/// <summary>
	///     Represent checker which check SELECT TOP statement arguments for errors
	/// </summary>
	class QueryTopValueChecker : Checker
	{
		///<summary>
		///     Checks the syntax tree for errors
		///</summary>
		///
		/// <param name="token">Syntax token</param>
		/// <param name="context">Checker context</param>
		/// 
		/// <exception cref="ArgumentNullException">
		///     token
		///     or
		///     context
		/// </exception>
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
				throw new ArgumentNullException("token");
			if (context == null)
				throw new ArgumentNullException("context");

			bool hasPercent;

			// Check if the TOP query is used with PERCENT
			hasPercent = token.AsNonterminal.FindToken(1143) != null;

			// Only the first direct child among expression, integer and 1748 is evaluated; if none
			// is found, nothing is reported.
			Token topValueToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 1650, 863, 1748 });

			double value;

			if (topValueToken != null && GetTopValue(topValueToken, out value))
			{
				if (hasPercent)
				{
					// With PERCENT the range 0 to 100 is inclusive at both ends, so both 0 and 100
					// pass.
					if (value < 0 || value > 100)
					{
						context.Highlighter.AddError(new SyntaxError(Resource.ERRORPERCENTVALUE, topValueToken));
					}
				}
				else if (value < 0)
				{
					context.Highlighter.AddError(new SyntaxError(Resource.ERRORTOPVALUEISNEGATIVE, topValueToken));
				}
			}
		}

		/// <summary>
		///     Checks the token contains valid number
		/// </summary>
		/// <param name="token">token to be checked</param>
		/// <param name="result">Number value</param>
		/// <returns>True if value is valid number</returns>
		private static bool GetAnyNumberValue(Token token, out double result)
		{
			result = 0;
			string tokenValue = token.Text;
			long tempLong;
			StringBuilder hexNumber;

			// The branch is selected from the first non-comment child of the token, but token.Text
			// is the full text of the token.
			switch (token.AsNonterminal.FirstTokenNonComment.Symbol.Index)
			{
				case 863: // Check if in integer
					if (Int64.TryParse(tokenValue, out tempLong))
					{
						result = tempLong;
						return true;
					}
					break;
				case 815: // Check if hex is valid
					// Only numbers and letter from A to F can be present
					hexNumber = new StringBuilder(tokenValue.Length - 2);

					for (int i = 2; i < tokenValue.Length; i++)
					{
						if ((tokenValue[i] >= '0' && tokenValue[i] <= '9') || (tokenValue[i] >= 'a' && tokenValue[i] <= 'f') ||
							(tokenValue[i] >= 'A' && tokenValue[i] <= 'F'))
							hexNumber.Append(tokenValue[i]);
					}

					// Even when parsing succeeds, result is left at 0, so a hex TOP value is never
					// reported as negative or above 100.
					if (Int64.TryParse(hexNumber.ToString(), NumberStyles.HexNumber, null, out tempLong))
					{
						return true;
					}
					break;
				case 1009:
					// The first character is dropped before parsing; if that leaves nothing, the
					// value counts as 0 and is accepted.
					tokenValue = tokenValue.Remove(0, 1);

					// The literal's "." is swapped for the current culture's currency separator
					// before the culture-sensitive Double.TryParse; for example "1.5" becomes
					// "1,5" under a comma-decimal culture.
					tokenValue = tokenValue.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);

					if (tokenValue.Length == 0)
					{
						result = 0;
						return true;
					}

					if (Double.TryParse(tokenValue, out result))
					{
						return true;
					}
					break;
				// FLOATINGPOINT_LITERAL and REAL_LITERAL
				case 1227:
				case 1228:
				case 1229:

					tokenValue = tokenValue.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);

					if (Double.TryParse(tokenValue, out result))
					{
						return true;
					}
					break;
			}

			return false;
		}

		/// <summary>
		///     Parse and evaluate value of TOP token.
		/// </summary>
		/// <param name="token">
		///     Expression or integer value token to be evaluated
		/// </param>
		/// <param name="result">Result of evaluated </param>
		/// <returns>TRUE if evaluation is successful</returns>
		private static bool GetTopValue(Token token, out double result)
		{
			result = 0;

			switch (token.Symbol.Index)
			{
				case 1650:
					// Represent expression
					return ExpressionEvaluator.EvaluateExpression(token.AsNonterminal, ref result);
				case 863:
					// Represent integer value
					int topRows;

					// Int32 is used here, so an integer beyond 2147483647 fails to parse and is
					// not reported at all.
					if (Int32.TryParse(token.Text, out topRows))
					{
						result = topRows;
						return true;
					}
					return false;
				case 1748:
					// Represent decimal value
					return GetAnyNumberValue(token, out result);
				default:
					// Do not expect nothing else
					return false;
			}
		}
	}
}
