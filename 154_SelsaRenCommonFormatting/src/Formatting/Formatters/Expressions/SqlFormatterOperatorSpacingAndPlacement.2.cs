/*
 * Adjusts the spaces, line breaks and indent tags around one operator token of the kind chosen at
 * construction: arithmetic, comparison, logical or assignment. The constructor copies the matching
 * group of settings once. Format first checks the operator's parent node and then sets the
 * surrounding spaces. When the operator is the first of its kind at its level, Format tags the
 * first operand so that later operand lines align to it. Line breaks before or after the operator
 * follow the subsequent-operand settings, and SqlFormatterHelper.IsFormatOperationEnabled switches
 * them on or off for each node.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.Formatting.Formatting.Nodes;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Symbols;
using SelsaRen.Common.GrammarParser.Tokens;
using System;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Expressions
{
    /// <summary>
    /// Formatter that acts on operators.
    /// Set spaces around metldifferent operators.
    /// </summary>
    internal class SqlFormatterOperatorSpacingAndPlacement : Formatter
    {
        /// <summary>
        /// Kind of operator this instance handles; it selects the settings below, the context
        /// check, and the operator and operation symbol lists that IsFirstOperator uses.
        /// </summary>
        private readonly OperatorType m_operatorType;
        private readonly bool m_addSpacesAroundOperators;
        private readonly bool m_placeFirstOperandOnNewLine;
        private readonly ExpressionFirstOperandIndentType m_firstOperandIndentType;
        private readonly int m_firstOperandIndent;
        private readonly bool m_placeSubsequentOperandsOnNewLine;
        private readonly ArithmeticSubsequentOperandsPositionType m_subsequentOperandsPositionType;

        /// <param name="operatorType">
        /// Use OperatorType.Arithmetic:   to field operators
        ///                     OperatorType.Comparison:   to predicate operators
        ///                     OperatorType.Logical:      to logical concat operators
        ///                     OperatorType.Assignment:   to assignment operators
        /// </param>
        public SqlFormatterOperatorSpacingAndPlacement(FormattingOptions options, OperatorType operatorType, FormattingLogger logger) : base(options, logger)
        {
            m_operatorType = operatorType;

            // Each kind reads its own group of settings. Logical operators always get spaces.
            // Assignment only sets spacing, so its line-break fields keep their defaults (false,
            // the default enum value and zero) and no line breaks are added for it.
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
                    // Comparison takes its indent type from the MoveOperationOnNewLineType
                    // setting, where the other kinds read an OperationIndentType setting.
                    m_firstOperandIndentType = options.OperationsComparisonMoveOperationOnNewLineType;
                    m_firstOperandIndent = options.OperationsComparisonOperationIndent;
                    m_placeSubsequentOperandsOnNewLine = options.OperationsComparisonShowOnMultipleLines;
                    m_subsequentOperandsPositionType = options.OperationsComparisonShowOnMultipleLinesPositionType;

                    break;

                case OperatorType.Logical:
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
            // Stops for operators outside the parent node kinds this instance accepts; see
            // IsContextValid.
            if (!IsContextValid(token))
            {
                return;
            }
            // Marks operators whose preceding token sits inside a primitive data type node, so the
            // space before them can be left out when types are formatted with left alignment.
            bool isInTypeNode = false;
            if (token.Previous != null
                && token.Previous.FindParent(NonterminalIds.PrimitiveDataType) != null)
            {
                isInTypeNode = true;
            }

            // Tells whether line placement applies to this operation node; every line-break choice
            // below depends on it, while plain spacing does not.
            bool isFormatEnabled = SqlFormatterHelper.IsFormatOperationEnabled(token.Parent, m_operatorType, options);
            // The operator may span several terminals, so spaces and line shifts are applied to
            // its first and last terminal.
            TerminalToken startToken = SqlFormatterHelper.GetFirstTerminal(token, true);
            TerminalToken endToken = SqlFormatterHelper.GetLastTerminal(token, true);

            if (m_addSpacesAroundOperators)
            {
                // No leading space is set when a line break will go before the operator, when a
                // comment precedes it or when it opens the string; the trailing space is always
                // set.
                if (!IsNewLineBeforeOperator(isFormatEnabled))
                {
                    if (!isInTypeNode || !options.SqlTypesFormatting || options.SqlTypeAlign != SqlTypesAlign.Left)
                    {
                        if ((token.Previous == null || token.Previous.Symbol.SymbolType != SymbolType.Comment) && !startToken.IsFirstInString)
                        {
                            startToken.PrecedingGarbage.Initialize(" ");
                        }
                    }
                }                
                endToken.FollowingGarbage.Initialize(" ");
            }

            // Only the first operator of a chain of same-kind operations tags the first operand,
            // so these indent tags are set once per expression and not once per operator.
            if (IsFirstOperator(token))
            {
                NonterminalToken node = token.Parent;
                Token firstNonCommentTokenInOperationNode = node.LeftmostTerminalNonComment;
                IndentTagBase indentTagSecondNewLine = null;
                // Fixed indents the first operand by the configured amount relative to the
                // enclosing parenthesis, if there is one. SamePosition aligns it with a preceding
                // expression bracket, using the length of the operand's leading whitespace, or
                // else keeps it at its current position.
                if (IsFirstOperandOnNewLine(isFormatEnabled))
                {
                    switch (m_firstOperandIndentType)
                    {
                        case ExpressionFirstOperandIndentType.Fixed:
                            indentTagSecondNewLine = new NewLineRelativeIndentTag(
                                firstNonCommentTokenInOperationNode,
                                ParenthesisHelper.GetParentParenthesisIfExcists(firstNonCommentTokenInOperationNode, options),
                                m_firstOperandIndent,
                                options,
                                IndentApplyType.Before, 
                                false);
                            break;
                        case ExpressionFirstOperandIndentType.SamePosition:
                            Token tokenBeforeExpession = node.LeftmostTerminal.PreviousTerminalNonComment;
                            indentTagSecondNewLine = SqlFormatterHelper.IsExpressionBracket(tokenBeforeExpession) ?
                                new NewLineRelativeIndentTag(firstNonCommentTokenInOperationNode,
                                tokenBeforeExpession,
                                firstNonCommentTokenInOperationNode.PrecedingGarbageText.Length,
                                options,
                                IndentApplyType.Before,
                                true) :
                                new NewLineAtSamePositionIndentTag(
                                firstNonCommentTokenInOperationNode,
                                options,
                                IndentApplyType.Before,
                                false);
                            break;
                    }
                }

                // The zero relative indent after the first operand lets later operand lines line
                // up with it. Each tag set on the first operand is paired with a
                // DecrementIndentTag after the node, one for this tag and one for the optional
                // new-line tag, so the indent level returns to where it was.
                SqlFormatterHelper.SetIndentTag(firstNonCommentTokenInOperationNode, new RelativeIndentTag(firstNonCommentTokenInOperationNode,
                                                                                                           0,
                                                                                                           options,
                                                                                                           IndentApplyType.After));                

                if (indentTagSecondNewLine != null)
                {   
                    SqlFormatterHelper.SetIndentTag(firstNonCommentTokenInOperationNode, indentTagSecondNewLine);
                    SqlFormatterHelper.SetIndentTag(node, new DecrementIndentTag(IndentApplyType.After));
                }

                // When the break goes only after the operator and a comment sits just before the
                // operator, the operator is taken out and reinserted at the node's first
                // non-comment token.
                if (IsNewLineAfterOperator(isFormatEnabled) &&
                    !IsNewLineBeforeOperator(isFormatEnabled) &&
                    token.Previous != null && token.Previous.IsComment)
                {
                    node.RemoveToken(token, false);
                    node.InsertToken(node.FirstTokenNonComment, token, true);                   
                }
                SqlFormatterHelper.SetIndentTag(node, new DecrementIndentTag(IndentApplyType.After));
            }

            // A break before the operator moves its first terminal to a new line, e.g. 'a + b'
            // becomes 'a' followed by '+ b' on the next line; with PlaceOperatorBeforeOperand,
            // balanced increment and decrement tags are also set before and after the operator.
            if (IsNewLineBeforeOperator(isFormatEnabled))
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(startToken);

                if (m_subsequentOperandsPositionType == ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand)
                {
                    SqlFormatterHelper.SetIndentTag(token, new IncrementIndentTag(0, IndentApplyType.Before));
                    SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
                }
            }

            // A break after the operator moves the next operand to a new line, e.g. 'a +' followed
            // by 'b' on the next line. The garbage-keeping shift is used when spaces were
            // requested, the plain shift otherwise.
            if (IsNewLineAfterOperator(isFormatEnabled))
            {
                if (m_addSpacesAroundOperators)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(endToken.NextTerminalNonComment);
                }
                else
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(endToken.NextTerminalNonComment);
                }

            }
        }

        #region Private helper methods       

        /// <summary>
        /// Logical operators count only directly under an AND or OR search-condition node,
        /// assignment operators are skipped when their parent is the Assignment node itself, and
        /// arithmetic and comparison operators accept any parent.
        /// </summary>
        private bool IsContextValid(Token operatorToken)
        {
            NonterminalToken operationNode = operatorToken.Parent;
            if (operationNode == null)
            {
                return false;
            }

            switch (m_operatorType)
            {                
                case OperatorType.Logical:
                    return operationNode.Symbol.Index == NonterminalIds.SearchConditionHandlerAnd ||
                           operationNode.Symbol.Index == NonterminalIds.SearchConditionHandlerOr;

                case OperatorType.Assignment:
                    return operationNode.Symbol.Index != NonterminalIds.Assignment;

                default:
                    return true;
            }
        }

        private bool IsFirstOperandOnNewLine(bool isFormatEnabled)
        {
            return isFormatEnabled && m_placeFirstOperandOnNewLine;
        }

        /// <summary>
        /// PlaceOperatorBeforeOperand gives a break only before the operator and
        /// PlaceOperatorAfterOperand only after it; any other position value makes both this method
        /// and IsNewLineAfterOperator return true.
        /// </summary>
        private bool IsNewLineBeforeOperator(bool isFormatEnabled)
        {
            return isFormatEnabled && m_placeSubsequentOperandsOnNewLine && m_subsequentOperandsPositionType != ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;
        }

        private bool IsNewLineAfterOperator(bool isFormatEnabled)
        {
            return isFormatEnabled && m_placeSubsequentOperandsOnNewLine && m_subsequentOperandsPositionType != ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
        }

        /// <summary>
        /// Check if this operator is the first one in a line.
        /// Notice that if we have sequences within sequences, we can't only look ahead/behind.
        /// we need to ensure that the higher levels in the trees dont have any operators. Expressions have precedence over each other.
        /// since we might have enclosed parenthesis, we dont fullow those either.
        /// </summary>
        private bool IsFirstOperator(Token operatorToken)
        {           
            // An operator with no parent counts as first.
            NonterminalToken tmpNode = operatorToken.Parent;
            if (tmpNode == null)
            {
                return true;
            }
            // The operator must be the first same-kind operator found directly in its own node.
            if (tmpNode.FindTokenNonRecursive(SqlFormatterHelper.GetOperators(m_operatorType)) != operatorToken)
            {
                return false;
            }
           
            // Walks up through ancestors that are same-kind operations. Leaving that chain (null
            // or another node kind) before any ancestor directly holds such an operator makes this
            // one first; an ancestor that holds one makes it not first. Example: if 'a + b + c' is
            // parsed as an outer sum whose left child is the inner sum 'a + b', the inner '+'
            // returns false because the outer node holds the second '+', and that second '+'
            // returns true.
            do
            {                
                tmpNode = tmpNode.Parent;
                if (tmpNode == null || 
                    Array.IndexOf(SqlFormatterHelper.GetOperations(m_operatorType), tmpNode.Symbol.Index) < 0)
                {
                    return true;
                }
            } while (tmpNode.FindTokenNonRecursive(SqlFormatterHelper.GetOperators(m_operatorType)) == null);
            return false;
        }

        #endregion
    }
}
