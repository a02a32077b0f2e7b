/*
 * Works out the string value of a parsed T-SQL expression tree without running any SQL, and
 * returns null when any part cannot be worked out. GetExpressionValue is the entry point: it
 * dispatches on the grammar symbol to handlers for compound expressions, function calls, string
 * constants and local variables. Those handlers call back into it for nested parts, so evaluation
 * recurses down the tree. Variable values are only read, from the shared DataObjectsStore's
 * Variables map. A null from any sub-part passes upward, so one unknown piece makes the whole
 * result null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal;
using SelsaRen.Common.ScriptMetadata.Internal.Loaders;

namespace SelsaRen.Common.ScriptMetadata.Helpers
{
	/// <summary>
	/// Evaluates expressions to strings; null always means "value not known from the script alone".
	/// </summary>
	internal class VariableHelper
	{
		/// <summary>
		/// Supplies the values of local variables by their token text; this class never writes to
		/// it.
		/// </summary>
		private readonly DataObjectsStore m_dataObjectsStore;

		/// <summary>
		/// Only string concatenation with + can be evaluated; every other operator maps to
		/// NotSupported.
		/// </summary>
		private enum OperatorType
		{
			Plus,
			NotSupported
		}

		internal VariableHelper(DataObjectsStore dataObjectsStore)
		{
			m_dataObjectsStore = dataObjectsStore;
		}

		internal string GetExpressionValue(NonterminalToken expression)
		{
			switch (expression.Symbol.Index)
			{
				case (int)SqlScriptConstants.@all_expression:
				case (int)SqlScriptConstants.@all_expression_non_type:
				case (int)SqlScriptConstants.@primary_expression__LPAREN__all_expression__RPAREN:
				case (int)SqlScriptConstants.@primary_expression__LPAREN__all_expression_non_type__RPAREN:
				case (int)SqlScriptConstants.@primary_non_type_expression:
				case (int)SqlScriptConstants.@primary_non_type_expression__LPAREN__all_expression_non_type__RPAREN:
					return EvaluateAllExpression(expression);
				case (int)SqlScriptConstants.@any_function__LPAREN__function_arguments__RPAREN:
				case (int)SqlScriptConstants.@any_function_non_type__LPAREN__function_arguments__RPAREN:
					return EvaluateExpression(expression);
				case (int)SqlScriptConstants.@constant:
					return GetConstantValue(expression);
				case (int)SqlScriptConstants.@LOCAL_ID:
					return GetVariableValue(expression);
				case (int)SqlScriptConstants.@scalar_function_name:
					return EvaluateAnyFunction(expression);
			}

			// Any other symbol, such as a numeric literal or a column reference, has no static
			// value.
			return null;
		}

		/// <summary>
		/// Recognises only the CASE WHEN DATEDIFF(...) &lt; 0 THEN 1 ELSE DATEDIFF(...) END form
		/// with a literal date, and returns the seconds left until that date.
		/// </summary>
		internal string GetExpressionValueForLifeTime(NonterminalToken expression)
		{
			NonterminalToken anySchemaDependencyExpression = expression.FindToken((int)SqlScriptConstants.@any_schema_dependency_expression) as NonterminalToken;
			if (anySchemaDependencyExpression == null)
			{
				return null;
			}
			NonterminalToken anyExpression = anySchemaDependencyExpression.FindToken((int)SqlScriptConstants.@any_expression) as NonterminalToken;
			if (anyExpression == null)
			{
				return null;
			}
			Token stringConstantToken = anyExpression.FindTokenNonRecursive((int)SqlScriptConstants.@all_expression) as Token;
			if (stringConstantToken == null)
			{
				return null;
			}
			string dateString = StringHelper.ExtractQuoteString(stringConstantToken.Text);
			// The expected text has no spaces and repeats the extracted date twice, so the
			// expression is accepted only when its text matches this form exactly.
			string valueLifetime = string.Format(CultureInfo.InvariantCulture,
				"CASEWHEN(DATEDIFF(s,GETUTCDATE(),CAST('{0}'ASDATETIME))<0)THEN1ELSEDATEDIFF(s,GETUTCDATE(),CAST('{0}'ASDATETIME))END"
				, dateString);
			if (expression.Text != valueLifetime)
			{
				return null;
			}
			// The date must match this exact layout, e.g. '20240101 12:00:00.5'; anything else
			// gives null.
			if (!DateTime.TryParseExact(dateString, "yyyyMMdd HH:mm:ss.FFF", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime))
			{
				return null;
			}
			TimeSpan timeToExpire = dateTime - DateTime.UtcNow;
			// Rounds to the nearest whole second, with halves going to the even neighbour: 90.4 s
			// gives 90 and 2.5 s gives 2.
			double timeToExpireInSec = Math.Round(timeToExpire.TotalSeconds);
			// Mirrors the THEN 1 branch of the SQL: a date already past yields "1" instead of a
			// negative count.
			if (timeToExpireInSec < 0)
			{
				timeToExpireInSec = 1;
			}
			return timeToExpireInSec.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Only string literals have a value; numeric or other constants give null.
		/// </summary>
		private static string GetConstantValue(NonterminalToken expression)
		{
			if (expression.LeftmostTerminalNonComment.Symbol.Index == (int)SqlScriptConstants.@constant__STRING)
			{
				return StringHelper.ExtractQuoteString(expression.Text);
			}
			return null;
		}

		/// <summary>
		/// Both operands are text, so Plus joins them: "ab" and "c" give "abc". A null on either
		/// side gives null.
		/// </summary>
		private static string ExecuteOperator(string expression1, string expression2, OperatorType operatorType)
		{
			if (expression1 == null || expression2 == null)
			{
				return null;
			}

			switch (operatorType)
			{
				case OperatorType.Plus:
					return expression1 + expression2;
				case OperatorType.NotSupported:
					return null;
				default:
					return null;
			}
		}

		/// <summary>
		/// Reads the first non-comment terminal of the suffix, so only a leading + counts as
		/// supported.
		/// </summary>
		private static OperatorType GetOperetorType(NonterminalToken operatorToken)
		{
			if (operatorToken.LeftmostTerminalNonComment.Symbol.Index == (int)SqlScriptConstants.@additive_operator__PLUS)
			{
				return OperatorType.Plus;
			}
			return OperatorType.NotSupported;
		}

		/// <summary>
		/// An unknown variable gives null, so joins with unset variables give null.
		/// </summary>
		private string GetVariableValue(Token expression)
		{
			if (m_dataObjectsStore.Variables.TryGetValue(expression.Text, out string value))
			{
				return value;
			}

			return null;
		}

		private string EvaluateAllExpression(NonterminalToken expression)
		{
			string result = null;
			List<Token> expressions = expression.FindTokensNonRecursive((int)SqlScriptConstants.@primary_expression__LPAREN__all_expression__RPAREN,
				(int)SqlScriptConstants.@primary_expression__LPAREN__all_expression_non_type__RPAREN,
				(int)SqlScriptConstants.@primary_non_type_expression__LPAREN__all_expression_non_type__RPAREN,
				(int)SqlScriptConstants.@any_function__LPAREN__function_arguments__RPAREN,
				(int)SqlScriptConstants.@any_function_non_type__LPAREN__function_arguments__RPAREN,
				(int)SqlScriptConstants.@all_expression,
				(int)SqlScriptConstants.@all_expression_non_type,
				(int)SqlScriptConstants.@all_expression_non_type_operator_suffix,
				(int)SqlScriptConstants.@primary_non_type_expression,
				(int)SqlScriptConstants.@primary_non_type_expression_operator_suffix,
				(int)SqlScriptConstants.@primary_non_type_expression_operator_suffix__LPAREN__all_expression_non_type__RPAREN
				);
			for (int index = 0; index < expressions.Count; index++)
			{
				NonterminalToken token = expressions[index] as NonterminalToken;
				switch (token.Symbol.Index)
				{
					case (int)SqlScriptConstants.@all_expression:
					case (int)SqlScriptConstants.@all_expression_non_type:
					case (int)SqlScriptConstants.@primary_expression__LPAREN__all_expression__RPAREN:
					case (int)SqlScriptConstants.@primary_expression__LPAREN__all_expression_non_type__RPAREN:
					case (int)SqlScriptConstants.@primary_non_type_expression:
					case (int)SqlScriptConstants.@primary_non_type_expression__LPAREN__all_expression_non_type__RPAREN:
						result = GetExpressionValue(token);
						if (result == null)
						{
							return null;
						}
						continue;
					case (int)SqlScriptConstants.@any_function__LPAREN__function_arguments__RPAREN:
					case (int)SqlScriptConstants.@any_function_non_type__LPAREN__function_arguments__RPAREN:
						result = GetExpressionValue(token);
						if (result == null)
						{
							return null;
						}
						continue;
					case (int)SqlScriptConstants.@all_expression_non_type_operator_suffix:
					case (int)SqlScriptConstants.@primary_non_type_expression_operator_suffix:
					case (int)SqlScriptConstants.@primary_non_type_expression_operator_suffix__LPAREN__all_expression_non_type__RPAREN:
						OperatorType operatorType = GetOperetorType(token);
						if (operatorType == OperatorType.NotSupported)
						{
							return null;
						}
						// The right operand is the child that follows the operator suffix; a
						// trailing operator with nothing after it gives null.
						index++;
						if (index >= expressions.Count)
						{
							return null;
						}
						string result2 = GetExpressionValue(expressions[index] as NonterminalToken);
						result = ExecuteOperator(result, result2, operatorType);
						if (result == null)
						{
							return null;
						}
						continue;
				}
			}

			return result;
		}

		/// <summary>
		/// Only the first recognised direct child decides the result; later children are never
		/// looked at.
		/// </summary>
		private string EvaluateExpression(NonterminalToken expression)
		{
			for (int i = 0; i < expression.Tokens.Length; i++)
			{
				Token token = expression.Tokens[i];
				switch (token.Symbol.Index)
				{
					case (int)SqlScriptConstants.@constant:
						return GetConstantValue(token as NonterminalToken);
					case (int)SqlScriptConstants.@LOCAL_ID:
						return GetVariableValue(token);
					case (int)SqlScriptConstants.@scalar_function_name:
						return EvaluateAnyFunction(token as NonterminalToken);
					case (int)SqlScriptConstants.@all_expression:
					case (int)SqlScriptConstants.@all_expression_non_type:
						return GetExpressionValue(token as NonterminalToken);
				}
			}
			return null;
		}

		/// <summary>
		/// Handles QUOTENAME with exactly two arguments specially. Every other function, and a
		/// QUOTENAME with one argument, falls through to evaluating a plain inner expression.
		/// </summary>
		private string EvaluateAnyFunction(NonterminalToken expression)
		{
			NonterminalToken scalarFunctionName = expression.FindTokenNonRecursive((int)SqlScriptConstants.@scalar_function_name) as NonterminalToken;
			if (scalarFunctionName != null)
			{
				Token identifier = scalarFunctionName.FindTokenNonRecursive((int)SqlScriptConstants.@identifier) as Token;
				if (identifier != null)
				{
					ObjectName functionNName = ObjectName.GetObjectName(identifier);
					if (String.Equals(functionNName.Name, "QUOTENAME", StringComparison.OrdinalIgnoreCase))
					{
						NonterminalToken functionArguments = scalarFunctionName.FindTokenNonRecursive((int)SqlScriptConstants.@function_arguments) as NonterminalToken;
						if (functionArguments != null)
						{
							List<Token> allExpressions = functionArguments.FindTokens(new int[] { (int)SqlScriptConstants.@clr_argument__opt_mark }, new int[] { (int)SqlScriptConstants.@clr_argument }, null) as List<Token>;
							if (allExpressions.Count == 2)
							{
								string[] arguments = new string[2];
								for (int i = 0; i < allExpressions.Count; i++)
								{
									arguments[i] = null;
									NonterminalToken ntAllExprssion = allExpressions[i] as NonterminalToken;
									if (ntAllExprssion != null && ntAllExprssion.FirstTokenNonComment != null && ntAllExprssion.FirstTokenNonComment.Symbol.Index == (int)SqlScriptConstants.@all_expression)
									{
										arguments[i] = GetExpressionValue(ntAllExprssion.FirstTokenNonComment as NonterminalToken);
									}
								}
								// A value argument that cannot be evaluated is treated as empty,
								// while an unknown quote argument makes the result unknown.
								if (arguments[0] == null)
								{
									arguments[0] = string.Empty;
								}
								if (arguments[1] == null)
								{
									return null;
								}
								string functionResult = arguments[0];
								// Replace needs a non-empty quote text; an empty one throws.
								functionResult = functionResult.Replace(arguments[1], arguments[1] + arguments[1]);
								// Doubles each quote inside the value and then wraps it in that
								// quote: value ab'c with quote ' gives 'ab''c'.
								functionResult = String.Format(CultureInfo.InvariantCulture, "{0}{1}{0}", arguments[1], functionResult);
								return functionResult;
							}
						}
					}
				}
			}

			// The fallback unwraps any_expression to its all_expression child and evaluates that.
			NonterminalToken anyExpression = expression.FindTokenNonRecursive((int)SqlScriptConstants.@any_expression) as NonterminalToken;
			if (anyExpression != null)
			{
				NonterminalToken allExpression = anyExpression.FindTokenNonRecursive((int)SqlScriptConstants.@all_expression) as NonterminalToken;
				if (allExpression != null)
				{
					return GetExpressionValue(allExpression);
				}
			}

			return null;
		}
	}

}
