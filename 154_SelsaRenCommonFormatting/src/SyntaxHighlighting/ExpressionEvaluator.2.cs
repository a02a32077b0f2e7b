/*
 * Folds a parsed expression tree into a double when it is built only from numeric constants and
 * arithmetic or bitwise operators. EvaluateExpression seeds the result with UNKNOWN_VALUE and
 * passes the tree to ProcessBinaryOperator, which recurses through binary and unary
 * sub-expressions. ProcessUnaryOperator reaches numbers through ProcessConstant and
 * GetAnyNumberValue. Anything that cannot be folded, such as a table or view name, DEFAULT, a
 * predicate or a failed parse, makes the whole call return false.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
	internal static class ExpressionEvaluator
	{
		/// <summary>
		/// Sentinel for a value that cannot be computed; every step compares against it, so an
		/// operation whose real result is positive infinity is also treated as unknown.
		/// </summary>
		internal const double UNKNOWN_VALUE = Double.PositiveInfinity;
		///<summary>
		///Preforms the logical and arithmetic operators
		///</summary>
		///<param name="allExpressionToken">Tokens that represents the complete expression</param>
		///<param name="result">Result of the complete expression</param>
		///<returns>Valid value of Result, if return value is true</returns>
		internal static bool EvaluateExpression(
			NonterminalToken allExpressionToken,
			ref double result)
		{
			result = UNKNOWN_VALUE;
			return ProcessBinaryOperator(allExpressionToken, ref result);
		}

		private static bool ProcessBinaryOperator(
			NonterminalToken binaryOperatorExpression, ref double result)
		{
			Token currentOperator = null;

			// Children are visited left to right with a running result and the last operator seen,
			// so operands side by side in one node associate to the left: for 10 - 3 - 2 the
			// running result goes 10, 7, 5.
			for (int i = 0; i < binaryOperatorExpression.Tokens.Length; i++)
			{
				Token temp = binaryOperatorExpression.Tokens[i];
				switch (temp.Symbol.Index)
				{
					case (int)BaseGrammarSymbol.NonterminalType.additive_expression:
					case (int)BaseGrammarSymbol.NonterminalType.bitwise_expression:
					case (int)BaseGrammarSymbol.NonterminalType.multiplicative_expression:
						double tempResult = UNKNOWN_VALUE;
						if (!ProcessBinaryOperator(temp.AsNonterminal, ref tempResult))
						{
							result = UNKNOWN_VALUE;
							return false;
						}
						// For the first operand currentOperator is still null, and
						// ExecuteBinaryOperator then just returns that operand.
						result = ExecuteBinaryOperator(result, tempResult, currentOperator);
						if (result == UNKNOWN_VALUE)
						{
							return false;
						}

						continue;
					case (int)BaseGrammarSymbol.NonterminalType.additive_operator:
					case (int)BaseGrammarSymbol.NonterminalType.bitwise_operator:
					case (int)BaseGrammarSymbol.NonterminalType.multiplicative_operator:
						currentOperator = temp;
						continue;
					case (int)BaseGrammarSymbol.NonterminalType.unary_expression:
						double unaryResult = UNKNOWN_VALUE;
						if (!ProcessUnaryOperator(temp.AsNonterminal, ref unaryResult))
						{
							result = UNKNOWN_VALUE;
							return false;
						}
						result = ExecuteBinaryOperator(result, unaryResult, currentOperator);
						if (result == UNKNOWN_VALUE)
						{
							return false;
						}
						continue;
				}
			}
			return true;
		}

		/// <summary>
		/// The operator is either a terminal token itself or a nonterminal whose direct children
		/// include one of the listed operator terminals; anything else yields UNKNOWN_VALUE.
		/// </summary>
		private static double ExecuteBinaryOperator(double result, double tempResult, Token currentOperator)
		{
			if (currentOperator == null)
			{
				return tempResult;
			}

			Token opeTok = currentOperator is TerminalToken ? currentOperator : 
				currentOperator.AsNonterminal.FindTokenNonRecursive(
				(int) TerminalOperator.BitwiseAndOperatorTok,
				(int) TerminalOperator.BitwiseOrOperatorTok,
				(int) TerminalOperator.BitwiseExclusiveOperatorTok,
				(int) TerminalOperator.PlusOperatorTok,
				(int) TerminalOperator.MinusOperatorTok,
				(int) TerminalOperator.MultiplyOperatorTok,
				(int) TerminalOperator.DividedByOperatorTok,
				(int) TerminalOperator.ModuloOperatorTok);

			if (opeTok == null)
			{
				return UNKNOWN_VALUE;
			}

			try
			{
				switch (opeTok.Symbol.Index)
				{
					case (int) TerminalOperator.BitwiseAndOperatorTok:
						// Bitwise operators work on the values truncated to long, so 5.9 & 3
						// becomes 5 & 3 = 1.
						result = (long) result & (long) tempResult;
						break;
					case (int) TerminalOperator.BitwiseOrOperatorTok:
						result = (long) result | (long) tempResult;
						break;
					case (int) TerminalOperator.BitwiseExclusiveOperatorTok:
						result = (long) result ^ (long) tempResult;
						break;
					case (int) TerminalOperator.PlusOperatorTok:
						result = result + tempResult;
						break;
					case (int) TerminalOperator.MinusOperatorTok:
						result = result - tempResult;
						break;
					case (int) TerminalOperator.MultiplyOperatorTok:
						result = result*tempResult;
						break;
					case (int) TerminalOperator.DividedByOperatorTok:
						// Double division does not throw: 1 / 0 gives positive infinity, which
						// equals UNKNOWN_VALUE and so is read as unknown by the caller.
						result = result/tempResult;
						break;
					case (int) TerminalOperator.ModuloOperatorTok:
						// A long modulo by zero throws DivideByZeroException, which is caught
						// below and read as unknown.
						result = (long) result%(long) tempResult;
						break;
					default:
						return UNKNOWN_VALUE;

				}
				return result;
			}
			catch (OverflowException)
			{
				return UNKNOWN_VALUE;
			}
			catch (DivideByZeroException)
			{
				return UNKNOWN_VALUE;
			}
		}

		private static bool ProcessUnaryOperator(NonterminalToken unaryOperatorExpression, ref double result)
		{
			// Prefix operators are gathered in source order until the operand appears; the
			// operand's case then evaluates it and applies them.
			var operators = new List<Token>();
			for (int i = 0; i < unaryOperatorExpression.Tokens.Length; i++)
			{
				Token temp = unaryOperatorExpression.Tokens[i];
				switch (temp.Symbol.Index)
				{
					case (int)BaseGrammarSymbol.NonterminalType.constant_expression:
						if (!ProcessConstant(temp.AsNonterminal, ref result))
						{
							result = UNKNOWN_VALUE;
							return false;
						}
						return ExecuteUnaryOperators(ref result, operators);
					case (int)TerminalOperator.BitwiseNotOperatorTok:
					case (int)TerminalOperator.MinusOperatorTok:
					case (int)TerminalOperator.PlusOperatorTok:
						operators.Add(temp);
						break;
					case (int)BaseGrammarSymbol.NonterminalType.unary_expression:
						double tempResult = UNKNOWN_VALUE;
					    if (!ProcessUnaryOperator(temp.AsNonterminal, ref tempResult))
					    {
					        result = UNKNOWN_VALUE;
					        return false;
					    }
					    result = tempResult;
					    return ExecuteUnaryOperators(ref result, operators);
                    // A nested additive expression is folded by ProcessBinaryOperator first, then
                    // the gathered prefix operators are applied to its value.
                    case (int)BaseGrammarSymbol.NonterminalType.additive_expression:
                        return ProcessBinaryOperator(temp.AsNonterminal, ref result) && ExecuteUnaryOperators(ref result, operators);
                    case (int)BaseGrammarSymbol.NonterminalType.range_value_expression:
                    case (int)BaseGrammarSymbol.NonterminalType.predicate:
                    case (int)BaseGrammarSymbol.NonterminalType.search_condition:
                    case (int)BaseGrammarSymbol.NonterminalType.simple_case_expression:        
                    // Ranges, predicates, search conditions, CASE and VALUES expressions cannot be
                    // folded to a number.
                    case (int)BaseGrammarSymbol.NonterminalType.values_expression:
                        {
                            result = UNKNOWN_VALUE;
                            return false;
                        }
				}
			}
			// Reached only when no operand child was found; returns true with result as the caller
			// passed it.
			return true;
		}

		private static bool ExecuteUnaryOperators(ref double result, List<Token> currentOperators)
		{
			if (currentOperators.Count == 0)
			{
				return true;
			}
			// Operators are applied from the last gathered to the first, innermost first: for - ~
			// 5, ~5 = -6 is computed before the minus, giving 6.
			for (int i = currentOperators.Count - 1; i >= 0; i--)
			{
				result = ExecuteUnaryOperator(result, currentOperators[i]);
				if (result == UNKNOWN_VALUE)
				{
					return false;
				}
			}
			return true;
		}

		private static double ExecuteUnaryOperator(double arg, Token currentOperator)
		{
			if(currentOperator==null)
			{
				return arg;
			}
			switch(currentOperator.Symbol.Index)
			{
				case (int) TerminalOperator.MinusOperatorTok:
					return -arg;
				case (int)TerminalOperator.BitwiseNotOperatorTok:
					// Bitwise NOT truncates to long first, so ~2.7 gives ~2 = -3.
					return ~((long) arg);
				case (int) TerminalOperator.PlusOperatorTok:
					return arg;
				default:
					return UNKNOWN_VALUE;
			}
		}

		private static bool ProcessConstant(NonterminalToken constantToken, ref double result)
		{
			// Scans for the first child that decides the outcome; other children are skipped.
			for(int i=0;i<constantToken.Tokens.Length;i++)
			{
				switch(constantToken.Tokens[i].Symbol.Index)
				{
					case (int)TokenSymbol.Default:
					case (int)BaseGrammarSymbol.NonterminalType.table_or_view_name:
						result = UNKNOWN_VALUE;
						return false;
					case (int)BaseGrammarSymbol.NonterminalType.constant:
						if (!GetAnyNumberValue(constantToken.Tokens[i].AsNonterminal,
							out result))
						{
							result = UNKNOWN_VALUE;
							return false;
					       }
						return true;
					default:
						continue;
				}
			}
			result = UNKNOWN_VALUE;
			return false;
		}

		private static bool GetAnyNumberValue(Token token, out double result)
		{
			result = 0;
			string resString = token.Text;
			long returnResult;
			// The kind of the first non-comment token chooses the parser, while resString holds
			// the text of the whole constant.
			int firstTokenSymbol = token.AsNonterminal.FirstTokenNonComment.Symbol.Index;
			switch (firstTokenSymbol)
			{                  
				case (int)TerminalToken.INTTKN:
					if (Int64.TryParse(resString, out returnResult))
					{
						result = returnResult;
						return true;
					}
					break;
				case (int)TerminalToken.HEXNUMTKN:
					// The first two characters are dropped as the prefix and only hex digits are
					// kept, so 0x1F becomes 1F and parses to 31.
					var res = new System.Text.StringBuilder(resString.Length - 2);
					for (int i = 2; i < resString.Length; i++)
					{
						if ((resString[i] >= '0' && resString[i] <= '9') ||
							(resString[i] >= 'a' && resString[i] <= 'f') ||
							(resString[i] >= 'A' && resString[i] <= 'F'))
						{
							res.Append(resString[i]);
						}
					}
					if (Int64.TryParse(res.ToString(),
						System.Globalization.NumberStyles.HexNumber,
						null, out returnResult))
					{
						result = returnResult;
						return true;
					}
					break;                  
				case (int)TerminalToken.DecimalConstantTkn:
					// Drops the first character; if nothing is left the value is taken as 0.
					resString = resString.Remove(0, 1);
					// Double.TryParse below uses the current culture, so the '.' in the text is
					// first swapped for that culture's currency decimal separator.
					resString = resString.Replace(".",
						System.Globalization.CultureInfo.
						CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
					if (resString.Length == 0)
					{
						result = 0;
						return true;
					}
					if (Double.TryParse(resString, out result))
					{
						return true;
					}
					break;
				case (int)TerminalToken.TinyRealConst:
				case (int)TerminalToken.SmallRealConstTkn:
				case (int)TerminalToken.FloatConstTkn:
					resString = resString.Replace(".",
						System.Globalization.CultureInfo.
						CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
					if (Double.TryParse(resString, out result))
					{
						return true;
					}
					break;
			}
			// Any other token kind, or a failed parse, returns false with result 0;
			// ProcessConstant then replaces it with UNKNOWN_VALUE.
			return false;
		}
	}
}
