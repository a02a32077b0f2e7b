/*
 * Formats one operator token of a given OperatorType: the spaces around it, line breaks before or
 * after it, and the indentation of the whole operation. The constructor copies the matching group
 * of options into fields once. Format first returns early for contexts that IsContextValid
 * rejects, then adds spaces. It then tags the operation's first terminal with indent tags, but
 * only for the first operator of a chain of same-type operations. Finally it breaks lines around
 * the operator. PlaceOperatorBeforeOperand breaks before only, PlaceOperatorAfterOperand breaks
 * after only, and any other position type breaks on both sides.
 */
using System;
using System.Linq;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Expressions
{
	internal class SqlFormatterOperatorSpacingAndPlacement : Formatter
	{
		/// <summary>
		/// These are set per operator type in the constructor. For Assignment only
		/// m_addSpacesAroundOperators is set, so the others keep their defaults (false, 0, and the
		/// enum's zero value), and no line breaks or first-operand indent follow.
		/// </summary>
		private readonly bool m_addSpacesAroundOperators;
		private readonly int m_firstOperandIndent;
		private readonly ExpressionFirstOperandIndentType m_firstOperandIndentType;
		private readonly OperatorType m_operatorType;
		private readonly bool m_placeFirstOperandOnNewLine;
		private readonly bool m_placeSubsequentOperandsOnNewLine;
		private readonly ArithmeticSubsequentOperandsPositionType m_subsequentOperandsPositionType;

		public SqlFormatterOperatorSpacingAndPlacement(FormattingOptions options, OperatorType operatorType, FormattingLogger logger) : base(options, logger)
		{
			m_operatorType = operatorType;
			switch (operatorType)
			{
				case OperatorType.Arithmetic:
					m_addSpacesAroundOperators = options.ExpressionsAddSpacesAroundArithmeticOperators;
					m_placeFirstOperandOnNewLine = options.OperationsArithmeticMoveOperationOnNewLine;
					m_firstOperandIndentType = options.OperationsArithmeticOperationIndentType;
					m_firstOperandIndent = options.OperationsArithmeticOperationIndent;
					m_placeSubsequentOperandsOnNewLine = options.OperationsArithmeticShowOnMultipleLines;
					m_subsequentOperandsPositionType = options.OperationsArithmeticShowOnMultipleLinesPositionType;
					break;
				case OperatorType.Comparison:
					m_addSpacesAroundOperators = options.ExpressionsAddSpacesAroundComparisonOperators;
					m_placeFirstOperandOnNewLine = options.OperationsComparisonMoveOperationOnNewLine;
					m_firstOperandIndentType = options.OperationsComparisonMoveOperationOnNewLineType;
					m_firstOperandIndent = options.OperationsComparisonOperationIndent;
					m_placeSubsequentOperandsOnNewLine = options.OperationsComparisonShowOnMultipleLines;
					m_subsequentOperandsPositionType = options.OperationsComparisonShowOnMultipleLinesPositionType;
					break;
				case OperatorType.Logical:
					// Logical operators always get surrounding spaces, and no option controls
					// this.
					m_addSpacesAroundOperators = true;
					m_placeFirstOperandOnNewLine = options.OperationsLogicalMoveOperationOnNewLine;
					m_firstOperandIndentType = options.OperationsLogicalOperationIndentType;
					m_firstOperandIndent = options.OperationsLogicalOperationIndent;
					m_placeSubsequentOperandsOnNewLine = options.OperationsLogicalShowOnMultipleLines;
					m_subsequentOperandsPositionType = options.OperationsLogicalShowOnMultipleLinesPositionType;
					break;
				case OperatorType.Assignment:
					m_addSpacesAroundOperators = options.GeneralAddSpacesAroundAssignmentOperators;
					break;
			}
		}

		public override void Format(Token token, FormattingContext formattingContext)
		{
			if (!IsContextValid(token))
				return;

			// True when the token before the operator lies inside a 2616 node; this is used below
			// to skip the leading space.
			bool isConvert = false;
			if (token.Previous != null && token.Previous.FindParent(2616) != null)
				isConvert = true;

			bool isFormatOperationEnabled = SqlFormatterHelper.IsFormatOperationEnabled(token.Parent, m_operatorType, m_options);

			// The operator can span several terminals, so both ends are located separately,
			// ignoring comments.
			TerminalToken firstTerminalNonComment = SqlFormatterHelper.GetFirstTerminal(token, true);
			TerminalToken lastTerminalNonComment = SqlFormatterHelper.GetLastTerminal(token, true);

			// spaces
			if (m_addSpacesAroundOperators)
			{
				if (!IsNewLineBeforeOperator(isFormatOperationEnabled))
				{
					// No leading space is added if a line break will be placed before the operator
					// anyway. It is also skipped if the previous token is in a 2616 node while SQL
					// type formatting is on with left alignment, if the previous token is a
					// comment, or if the first terminal is flagged IsFirstInString.
					if (!isConvert || !m_options.SqlTypesFormatting ||
					    m_options.SqlTypeAlign != SqlTypesAlign.Left)
						if ((token.Previous == null || (token.Previous.Symbol.SymbolType != SymbolType.CommentLine && token.Previous.Symbol.SymbolType != SymbolType.CommentBlock)) && !firstTerminalNonComment.IsFirstInString)
							firstTerminalNonComment.PrecedingGarbage.Initialize(" ");
				}

				lastTerminalNonComment.FollowingGarbage.Initialize(" ");
			}
			// indents
			if (IsFirstOperator(token))
			{
				// Only the first operator of a chain sets up indentation, so a chain of nested
				// operations is tagged once rather than once per operator.
				NonterminalToken parentToken = token.Parent;
				Token firstTerminal = parentToken.LeftmostTerminalNonComment;

				IndentTagBase parentSelectIndentTag = null;
				if (IsFirstOperandOnNewLine(isFormatOperationEnabled))
				{
					// Fixed indents by m_firstOperandIndent relative to the first terminal,
					// passing along any enclosing parenthesis the helper finds. SamePosition
					// indents relative to a preceding expression bracket by the first terminal's
					// current leading whitespace length; with no such bracket, it keeps the
					// terminal at its current position. Any other value adds no tag.
					switch (m_firstOperandIndentType)
					{
						case ExpressionFirstOperandIndentType.Fixed:
							parentSelectIndentTag = new NewLineRelativeIndentTag(firstTerminal,
								ParenthesisHelper.GetParentParenthesisIfExcists(firstTerminal, m_options),
								m_firstOperandIndent, m_options, IndentApplyType.Before, false);
							break;
						case ExpressionFirstOperandIndentType.SamePosition:
							Token previousTerminal = parentToken.LeftmostTerminal.PreviousTerminalNonComment;
							parentSelectIndentTag = SqlFormatterHelper.IsExpressionBracket(previousTerminal)
								? new NewLineRelativeIndentTag(firstTerminal, previousTerminal,
									firstTerminal.PrecedingGarbageText.Length, m_options,
									IndentApplyType.Before, true)
								: new NewLineAtSamePositionIndentTag(firstTerminal, m_options,
									IndentApplyType.Before, false);
							break;
					}
				}

				// This After tag aligns the operation's following lines with its first terminal;
				// the parentToken decrement at the end of this block closes it.
				SqlFormatterHelper.SetIndentTag(firstTerminal,
					new RelativeIndentTag(firstTerminal, 0, m_options, IndentApplyType.After));
				if (parentSelectIndentTag != null)
				{
					// The optional new-line tag opens a second indent, so it gets its own
					// decrement on parentToken.
					SqlFormatterHelper.SetIndentTag(firstTerminal, parentSelectIndentTag);
					SqlFormatterHelper.SetIndentTag(parentToken, new DecrementIndentTag(IndentApplyType.After));
				}

                // When breaks go only after operators and a comment directly precedes this
                // operator, the operator is removed and reinserted next to the parent's first
                // non-comment token.
                if (IsNewLineAfterOperator(isFormatOperationEnabled) &&
					!IsNewLineBeforeOperator(isFormatOperationEnabled) && token.Previous != null && token.Previous.IsComment)
                {
                    parentToken.RemoveToken(token, false);
                    parentToken.InsertToken(parentToken.FirstTokenNonComment, token, true);
                }

                SqlFormatterHelper.SetIndentTag(parentToken,
					new DecrementIndentTag(IndentApplyType.After));
			}

			// Puts the operator's first terminal on a new line. With PlaceOperatorBeforeOperand, a
			// zero-width increment and its decrement also wrap the operator.
			if (IsNewLineBeforeOperator(isFormatOperationEnabled))
			{
				SqlFormatterHelper.ShiftTokenOnNewLine(firstTerminalNonComment);
				if (m_subsequentOperandsPositionType == ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand)
				{
					SqlFormatterHelper.SetIndentTag(token,
						new IncrementIndentTag(0, IndentApplyType.Before));
					SqlFormatterHelper.SetIndentTag(token,
						new DecrementIndentTag(IndentApplyType.After));
				}
			}

			// Moves the first terminal after the operator onto a new line, using the SaveGarbage
			// variant when spacing is on.
			if (IsNewLineAfterOperator(isFormatOperationEnabled))
			{
				if (m_addSpacesAroundOperators)
					SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(lastTerminalNonComment.NextTerminalNonComment);
				else
					SqlFormatterHelper.ShiftTokenOnNewLine(lastTerminalNonComment.NextTerminalNonComment);
			}
		}

		/// <summary>
		/// A parentless operator is never formatted. Logical operators pass only under parent 1655
		/// or 1746, Assignment is rejected only under 1889, and every other type passes.
		/// </summary>
		private bool IsContextValid(Token operatorToken)
		{
			NonterminalToken operatorParent = operatorToken.Parent;
			if (operatorParent == null)
				return false;

			switch (m_operatorType)
			{
				case OperatorType.Logical:
					return operatorParent.Symbol.Index == 1655 || operatorParent.Symbol.Index == 1746;
				case OperatorType.Assignment:
					return operatorParent.Symbol.Index != 1889; // SELECT @a=@b
				default:
					return true;
			}
		}

		private bool IsFirstOperandOnNewLine(bool isFormatEnabled)
		{
			return isFormatEnabled && m_placeFirstOperandOnNewLine;
		}

		/// <summary>
		/// Returns false if this is not the first operator of its type directly in its parent. It
		/// then climbs through ancestors that are operations of the same type and returns false if
		/// any of them directly holds such an operator. For example, if a + b + c is parsed as ((a
		/// + b) + c), the inner '+' returns false and the outer '+' returns true.
		/// </summary>
		private bool IsFirstOperator(Token operatorToken)
		{
			NonterminalToken operationNonterminal = operatorToken.Parent;
			if (operationNonterminal == null)
				return true;

			if (operationNonterminal.FindTokenNonRecursive(SqlFormatterHelper.GetOperators(m_operatorType)) != operatorToken)
				return false;

			while (true)
			{
				operationNonterminal = operationNonterminal.Parent;
				if (operationNonterminal == null ||
				    Array.IndexOf(SqlFormatterHelper.GetOperations(m_operatorType),
					    operationNonterminal.Symbol.Index) < 0)
					return true;

				if (operationNonterminal.FindTokenNonRecursive(SqlFormatterHelper.GetOperators(m_operatorType)) != null)
					return false;
			}
		}

		/// <summary>
		/// PlaceOperatorAfterOperand gives true here and false in IsNewLineBeforeOperator;
		/// PlaceOperatorBeforeOperand gives the reverse, and any other value gives true in both.
		/// </summary>
		private bool IsNewLineAfterOperator(bool isFormatEnabled)
		{
			return isFormatEnabled & m_placeSubsequentOperandsOnNewLine &&
				(m_subsequentOperandsPositionType != ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand);
		}

		private bool IsNewLineBeforeOperator(bool isFormatEnabled)
		{
			return isFormatEnabled && m_placeSubsequentOperandsOnNewLine &&
				m_subsequentOperandsPositionType != ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;
		}
	}
}
