/*
 * Folds a constant numeric expression from the parse tree into a double. ProcessBinaryOperator
 * walks an expression's children left to right, keeps the last operator it has seen, and combines
 * each operand into a running result. ProcessUnaryOperator gathers leading signs, evaluates the
 * one operand that follows, and applies the signs to it. ProcessConstant and GetAnyNumberValue
 * turn a literal into a number. UNKNOWN_VALUE marks a value that cannot be computed, and each step
 * that meets it returns false up the recursion. Strings, subqueries, function calls and other
 * non-constant parts make the evaluation fail.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.GrammarParser.Tokens;
using SymbolType = SelsaRen.Common.Formatting.GrammarSymbols.SymbolType;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal static class ExpressionEvaluator
    {
        #region Internal methods

        /// <summary>
        /// Positive infinity doubles as the failure marker. A real result that is positive
        /// infinity, such as 1.0 / 0.0 from the double division below, therefore looks the same as
        /// a failed evaluation.
        /// </summary>
        internal const double UNKNOWN_VALUE = Double.PositiveInfinity;

        /// <summary>
        /// Evaluates an expression
        /// </summary>
        /// <param name="allExpressionToken">Constant expression</param>
        /// <param name="result">Result of expresssion</param>
        /// <returns>True if expression evaluated correctly, false in case of error</returns>
        internal static bool EvaluateExpression(NonterminalToken allExpressionToken, ref double result)
        {
            // The result starts as UNKNOWN_VALUE and is overwritten by the first operand, because
            // ProcessBinaryOperator combines that operand with no operator.
            result = UNKNOWN_VALUE;
            var notProcessedExpression = allExpressionToken;
            return ProcessBinaryOperator(notProcessedExpression, ref result);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Executes binary operator (&amp;, |, ^, +, -, *, /, %)
        /// </summary>
        /// <param name="result">Left operand</param>
        /// <param name="tempResult">Right operand</param>
        /// <param name="currentOperator">Binary operator</param>
        /// <returns>Result of operation. Unknown if operator is unsupported or the operation cannot be computed</returns>
        private static double ExecuteBinaryOperator(double result, double tempResult, Token currentOperator)
        {
            if (currentOperator == null)
            {
                // No operator yet means this is the first operand, which simply becomes the
                // running result.
                return tempResult;
            }
            // The operator child may be the symbol itself or a nonterminal that wraps it. In the
            // second case, only its direct children are searched for one of the eight supported
            // symbols.
            Token operatorToken = currentOperator as TerminalToken;
            if (operatorToken == null)
            {
                operatorToken = currentOperator.AsNonterminal.FindTokenNonRecursive(SymbolType.AMPERSAND,
                    SymbolType.BAR, SymbolType.CARET,
                    SymbolType.PLUS, SymbolType.MINUS,
                    SymbolType.MULTIPLY, SymbolType.DIVIDE,
                    SymbolType.PERCENT);
            }

            if (operatorToken == null)
            {
                return UNKNOWN_VALUE;
            }

            try
            {
                switch (operatorToken.Symbol.Index)
                {
                    // Bitwise and remainder operators work on values truncated to long: 5.7 & 3
                    // becomes 5 & 3 = 1, and 7.9 % 2 becomes 7 % 2 = 1.
                    case SymbolType.AMPERSAND:
                        result = (long)result & (long)tempResult;
                        break;
                    case SymbolType.BAR:
                        result = (long)result | (long)tempResult;
                        break;
                    case SymbolType.CARET:
                        result = (long)result ^ (long)tempResult;
                        break;
                    case SymbolType.PLUS:
                        result = result + tempResult;
                        break;
                    case SymbolType.MINUS:
                        result = result - tempResult;
                        break;
                    case SymbolType.MULTIPLY:
                        result = result * tempResult;
                        break;
                    case SymbolType.DIVIDE:
                        // Double division does not throw. Dividing 1 by 0 gives positive infinity,
                        // which callers treat as UNKNOWN_VALUE, while -1 / 0 and 0 / 0 give
                        // negative infinity and NaN.
                        result = result / tempResult;
                        break;
                    case SymbolType.PERCENT:
                        // A long remainder by zero throws DivideByZeroException, which the handler
                        // below turns into UNKNOWN_VALUE.
                        result = (long)result % (long)tempResult;
                        break;
                    default:
                        return UNKNOWN_VALUE;
                }
                return result;
            }
            catch (OverflowException)
            {
                // overflow
                return UNKNOWN_VALUE;
            }
            catch (DivideByZeroException)
            {
                return UNKNOWN_VALUE;
            }
        }


        /// <summary>
        /// Executes unary operator(-, +, or avoid)
        /// </summary>
        /// <param name="arg">Argument</param>
        /// <param name="currentOperator">Unary operator</param>
        /// <returns>Result of operation. Unknown if operator is unsupported</returns>
        private static double ExecuteUnaryOperator(double arg, Token currentOperator)
        {
            if (currentOperator == null)
            {
                return arg;
            }
            int index = currentOperator.Symbol.Index;
            switch (index)
            {
                case SymbolType.TILDE:
                    {
                        // The value is truncated before the complement, so ~5.9 is ~5 = -6.
                        return ~((long)arg);
                    }
                case SymbolType.MINUS:
                    {
                        return -(arg);
                    }
                case SymbolType.PLUS:
                    {
                        return arg;
                    }
                default:
                    return UNKNOWN_VALUE;
            }
        }

        /// <summary>
        /// Executes unary operators
        /// Operators are applied to the argument starting from the last one in the list
        /// </summary>
        /// <param name="result">Argument and result</param>
        /// <param name="currentOperators">List of unary operators</param>
        /// <returns>True if successfully evaluated, false if expression was unsupported</returns>
        private static bool ExecuteUnaryOperators(ref double result, List<Token> currentOperators)
        {
            if (currentOperators.Count == 0)
            {
                return true;
            }

            // Operators are stored in source order, so walking backward applies the one nearest
            // the operand first. For -~5 the list is [-, ~]: ~5 gives -6, and - then gives 6.
            for (int i = currentOperators.Count - 1; i >= 0; i--)
            {
                result = ExecuteUnaryOperator(result, currentOperators[i]);

                // An unsupported operator stops the loop at once, and the operators before it in
                // the list are not applied.
                if (result == UNKNOWN_VALUE)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Computes values of Number or BinaryNumber tokens
        /// </summary>
        /// <param name="token">Given token</param>
        /// <param name="result">Result of computation, if token type is unrecognized, then the value remains the same</param>
        /// <returns>True if token is recognized, false instead</returns>
        private static bool GetAnyNumberValue(Token token, out double result)
        {
            // Result starts at 0 so that it has a value on every return path, including failed
            // parses.
            result = 0;
            long res64;
            StringBuilder temp;
            string tokenString = token.Text;
            // The kind of literal comes from the symbol of the first non-comment child, while the
            // text parsed is the whole token's text.
            var tokensMatches = token.AsNonterminal.FirstTokenNonComment.Symbol.Index;
            switch (tokensMatches)
            {
                case SymbolType.INTEGER:

                    // Integers outside the long range fail TryParse and make the method return
                    // false.
                    if (Int64.TryParse(tokenString, out res64))
                    {
                        result = res64;
                        return true;
                    }
                    break;
                case SymbolType.HEX_INTEGER:
                    // The first two characters are skipped as the prefix and only hex digits are
                    // kept, so 0x1F parses as 1F = 31.
                    temp = new StringBuilder(tokenString.Length - 2);
                    for (int charIndex = 2; charIndex < tokenString.Length; charIndex++)
                    {
                        if ((tokenString[charIndex] >= '0' && tokenString[charIndex] <= '9') ||
                            (tokenString[charIndex] >= 'a' && tokenString[charIndex] <= 'f') ||
                            (tokenString[charIndex] >= 'A' && tokenString[charIndex] <= 'F'))
                        {
                            temp.Append(tokenString[charIndex]);
                        }
                    }
                    if (Int64.TryParse(temp.ToString(), NumberStyles.HexNumber, null, out res64))
                    {
                        result = res64;
                        return true;
                    }
                    break;
                case SymbolType.MONEY_CONST:
                    // The first character is dropped and '.' is replaced with the current
                    // culture's currency decimal separator before parsing with the current
                    // culture. So $1.50 under a culture using ',' becomes 1,50 and parses as 1.5.
                    // A token with nothing after its first character counts as 0.
                    tokenString = tokenString.Remove(0, 1);
                    tokenString = tokenString.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                    if (tokenString.Length == 0)
                    {
                        result = 0;
                        return true;
                    }
                    if (Double.TryParse(tokenString, out result))
                    {
                        return true;
                    }
                    break;
                case SymbolType.MANTISSA:
                case SymbolType.EXPONENT:
                case SymbolType.FLOAT:
                    // Floating literals get the same separator swap, so a written '.' parses
                    // correctly under the current culture.
                    tokenString = tokenString.Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                    if (Double.TryParse(tokenString, out result))
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Proceces binary operators expression
        /// </summary>
        /// <param name="binaryOperatorExpression">Expression to compute</param>
        /// <param name="result">Result of computation</param>
        /// <returns>True if expression is expression of binary operator, false instead</returns>
        private static bool ProcessBinaryOperator(NonterminalToken binaryOperatorExpression, ref double result)
        {
            // The operator persists across operands, so each operand after the first is combined
            // using the most recent operator child seen before it.
            Token currentOperator = null;
            for (int childIndex = 0; childIndex < binaryOperatorExpression.Tokens.Length; childIndex++)
            {
                var childToken = binaryOperatorExpression.Tokens[childIndex];
                switch (childToken.Symbol.Index)
                {
                    case SymbolType.ArithmeticExpression:
                    case SymbolType.BinaryOperatorExpression:
                    case SymbolType.MultiplicativeExpression:
                        var tempResult = ExpressionEvaluator.UNKNOWN_VALUE;
                        // A nested expression is evaluated on its own into tempResult first, so
                        // the tree's nesting, not this loop, decides operator precedence.
                        if (!ProcessBinaryOperator(childToken.AsNonterminal, ref tempResult))
                        {
                            result = ExpressionEvaluator.UNKNOWN_VALUE;
                            return false;
                        }
                        // For 10 - 4, the first operand gives 10 with no operator, the '-' child
                        // is then stored, and the second operand gives ExecuteBinaryOperator(10,
                        // 4, '-') = 6.
                        result = ExecuteBinaryOperator(result, tempResult, currentOperator);
                        if (result == ExpressionEvaluator.UNKNOWN_VALUE)
                        {
                            return false;
                        }
                        break;
                    case SymbolType.UnaryOperatorExpression:
                        {
                            var unaryResult = ExpressionEvaluator.UNKNOWN_VALUE;
                            if (!ProcessUnaryOperator(childToken.AsNonterminal, ref unaryResult))
                            {
                                result = ExpressionEvaluator.UNKNOWN_VALUE;
                                return false;
                            }
                            // A signed operand such as -3 is evaluated fully before it joins the
                            // running result.
                            result = ExecuteBinaryOperator(result, unaryResult, currentOperator);
                            if (result == ExpressionEvaluator.UNKNOWN_VALUE)
                            {
                                return false;
                            }
                            break;
                        }
                    case SymbolType.ArithmeticOperator:
                    case SymbolType.BitwiseOperator:
                    case SymbolType.MultiplicativeOperator:
                        currentOperator = childToken;
                        break;
                    // Children with other symbols are skipped without changing the result or the
                    // stored operator.
                    default:
                        // ignore unknown tokens
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Processes number in string
        /// </summary>
        /// <param name="constantToken">Constant expression</param>
        /// <param name="result">result</param>
        /// <returns></returns>
        private static bool ProcessConstant(NonterminalToken constantToken, ref double result)
        {
            // Scans the constant's children for the first number. If a string literal comes first,
            // the constant is not numeric and the evaluation fails.
            for (int childIndex = 0; childIndex < constantToken.Tokens.Length; childIndex++)
            {
                switch (constantToken.Tokens[childIndex].Symbol.Index)
                {
                    case SymbolType.STRING:
                    case SymbolType.NSTRING:
                        result = ExpressionEvaluator.UNKNOWN_VALUE;
                        return false;
                    case SymbolType.ANY_NUMBER_VALUE:
                        // number or binary number
                        if (!GetAnyNumberValue(constantToken.Tokens[childIndex].AsNonterminal, out result))
                        {
                            // A number that cannot be parsed also fails, rather than defaulting to
                            // zero.
                            result = ExpressionEvaluator.UNKNOWN_VALUE;
                            return false;
                        }
                        return true;
                }
            }
            // invalid expression
            result = ExpressionEvaluator.UNKNOWN_VALUE;
            return false;
        }

        /// <summary>
        /// Computes expressions where at least one unary operator exists
        /// Recursive!
        /// </summary>
        /// <param name="unaryOperatorExpression">Given expression. Should be in form [(sign)*-]/~(sign)*-]/[(sign)*+]/[binaryOperatorExpression]/[selectFromDDLControl]/constant</param>
        /// <param name="result">Result of computations</param>
        /// <returns>True if expression in valid format, false instead</returns>
        private static bool ProcessUnaryOperator(NonterminalToken unaryOperatorExpression, ref double result)
        {
            // Signs are collected until the first operand child. That child decides the result,
            // and the method returns right after evaluating it and applying the collected signs.
            var unaryOperators = new List<Token>();
            for (int childIndex = 0; childIndex < unaryOperatorExpression.Tokens.Length; childIndex++)
            {
                var childToken = unaryOperatorExpression.Tokens[childIndex];
                //ignore comments
                switch (childToken.Symbol.Index)
                {
                    case SymbolType.Constant:
                        if (!ProcessConstant(childToken.AsNonterminal, ref result))
                        {
                            result = ExpressionEvaluator.UNKNOWN_VALUE;
                            return false;
                        }
                        else
                        {
                            // For -5, the MINUS child is collected first, the constant yields 5,
                            // and the signs turn it into -5.
                            return ExecuteUnaryOperators(ref result, unaryOperators);
                        }
                    case SymbolType.MINUS:
                    case SymbolType.TILDE:
                    case SymbolType.PLUS:
                        unaryOperators.Add(childToken);
                        break;
                    case SymbolType.UnaryOperatorExpression:
                        // A nested signed operand, as in - -5, is evaluated first, and then the
                        // outer signs are applied to it.
                        double tempResult = ExpressionEvaluator.UNKNOWN_VALUE;
                        if (!ProcessUnaryOperator(childToken.AsNonterminal, ref tempResult))
                        {
                            result = ExpressionEvaluator.UNKNOWN_VALUE;
                            return false;
                        }
                        result = tempResult;
                        return ExecuteUnaryOperators(ref result, unaryOperators);
                    case SymbolType.BinaryOperatorExpression:
                        // The signs are applied only if the inner binary expression evaluated,
                        // because && skips the second call after a failure.
                        return ProcessBinaryOperator(childToken.AsNonterminal, ref result) && ExecuteUnaryOperators(ref result, unaryOperators);
                    // These operand kinds are not constant literals, so the evaluation fails with
                    // UNKNOWN_VALUE.
                    case SymbolType.SingleSelectExpression:
                    case SymbolType.FunctionCall:
                    case SymbolType.SelectFromDDLControl:
                    case SymbolType.AggregateExpression:
                    case SymbolType.ScalarExpression:
                        result = ExpressionEvaluator.UNKNOWN_VALUE;
                        return false;
                    default:
                        break;
                }
            }

            return true;
        }

        #endregion
    }
}
