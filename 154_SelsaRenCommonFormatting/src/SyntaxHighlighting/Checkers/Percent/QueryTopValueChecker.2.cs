/*
 * Reports TOP values that are out of range in a query. Check looks for a PERCENT keyword and one
 * value token, then asks GetTopValue for a number. GetTopValue handles an expression, a plain
 * integer or a signed operand, and passes signed operands to GetAnyNumberValue. Whenever a value
 * can't be read, no error is added.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Percent
{
	using System;
	using System.Text;
	using System.Globalization;

	using SelsaRen.Common.Formatting.Properties;
	using SelsaRen.Common.GrammarParser.Tokens;

	/// <summary>
	/// Checker class used for performing a check for the TOP value of a query.
	/// </summary>
	class QueryTopValueChecker : Checker
	{
		protected override void Check(Token token, CheckerContext context)
		{
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}

			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			// Check if a PERCENT is used.
			bool percent = (token.AsNonterminal.FindToken(Sql.TERMINALS.KW_PERCENT) != null);

			// Get the TOP value.
			Token topValue = token.AsNonterminal.FindTokenNonRecursive(Sql.NONTERMINALS.VALUE_EXPRESSION,
				Sql.TERMINALS.INT_CONST, Sql.NONTERMINALS.SIGNED_OPERAND);

			if (topValue != null)
			{
				double value;
				if (GetTopValue(topValue, out value))
				{
					// With PERCENT, values from 0 to 100 inclusive pass, so 150 is reported;
					// without PERCENT, only negative values such as -1 are reported.
					if (percent)
					{
						// TOP PERCENT (0 .. 100)
						if (value < 0 || value > 100)
						{
							context.Highlighter.AddError(new SyntaxError(Resource.ERRORPERCENTVALUE, topValue));
						}
					}
					else
					{
						// TOP<(>0<)>
						if (value < 0)
						{
							context.Highlighter.AddError(new SyntaxError(Resource.ERRORTOPVALUEISNEGATIVE, topValue));
						}
					}
				}
			}
		}

		/// <summary>
		/// Chooses a parse by the token's symbol and returns false for any symbol not listed,
		/// leaving result at 0.
		/// </summary>
		private static bool GetTopValue(Token token, out double result)
		{
			result = 0;
			int index = token.Symbol.Index;
			switch(index)
			{
				case Sql.NONTERMINALS.VALUE_EXPRESSION:
					return ExpressionEvaluator.EvaluateExpression(token.AsNonterminal, ref result);
				case Sql.TERMINALS.INT_CONST:
					int val;
					// Text too large for Int32 fails to parse, so that TOP value is not checked.
					if (Int32.TryParse(token.Text, out val))
					{
						result = val;
						return true;
					}
					return false;
				case Sql.NONTERMINALS.SIGNED_OPERAND:
					return GetAnyNumberValue(token, out result);
			}
			return false;
		}

		private static bool GetAnyNumberValue(Token token, out double result)
		{
			result = 0;
			string value = token.Text;
			long lvalue;

			// The branch is chosen by the operand's first non-comment child, but the parsing below
			// uses the text of the whole operand.
			int index = token.AsNonterminal.FirstTokenNonComment.Symbol.Index;
			switch (index)
			{
				case Sql.TERMINALS.INT_CONST:
					if (Int64.TryParse(value, out lvalue))
					{
						result = lvalue;
						return true;
					}
					break;

				case Sql.TERMINALS.BINARY_CONST:
					StringBuilder valueBuilder = new StringBuilder(value.Length - 2);
					// Skips the first two characters of the literal and keeps only hex digits,
					// which are then parsed as a base-16 Int64.
					for (int i = 2; i < value.Length; i++)
					{
						if ((value[i] >= '0' && value[i] <= '9') ||
							(value[i] >= 'a' && value[i] <= 'f') ||
							(value[i] >= 'A' && value[i] <= 'F'))
						{
							valueBuilder.Append(value[i]);
						}
					}

					if (Int64.TryParse(valueBuilder.ToString(), NumberStyles.HexNumber, null, out lvalue))
					{
						result = lvalue;
						return true;
					}
					break;

				case Sql.TERMINALS.MONEY_CONST:
					// Drops the first character; if nothing is left, the value counts as 0.
					value = value.Remove(0, 1);
					// Dots become the current culture's separator so that Double.TryParse reads
					// them; "1.5" becomes "1,5" where the separator is a comma.
					value = value.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
					if (value.Length == 0)
					{
						result = 0;
						return true;
					}
					if (Double.TryParse(value, out result))
					{
						return true;
					}
					break;

				case Sql.TERMINALS.FLOAT_CONST_EXPONENT:
				case Sql.TERMINALS.FLOAT_CONST_FULL:
				case Sql.TERMINALS.FLOAT_CONST_INT:
					value = value.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
					if (Double.TryParse(value, out result))
					{
						return true;
					}
					break;
			}
			return false;
		}
	}
}
