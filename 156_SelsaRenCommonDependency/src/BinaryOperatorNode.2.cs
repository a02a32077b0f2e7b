/*
 * Decides equality of SQL binary operator nodes while ignoring operand order where the operator
 * allows it. For chainable operators, Equals flattens both trees with GetExpressionNodes and
 * matches the two operand lists as unordered multisets, so (a AND b) AND c equals c AND (b AND a).
 * Otherwise it uses the base comparison and, for commutative operators, also tries the two
 * operands swapped, making a = b equal b = a. Operators are identified by an exact comparison of
 * Text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines BinaryOperatorNode that is base class for syntax nodes that represent SQL Binary operator in expression
    /// </summary>
    internal class BinaryOperatorNode : OperatorNode
    {
        #region constructors

        /// <summary>
        /// Constructs 
        /// </summary>
        /// <param name="text">String that represents SQL Binary operator in expression</param>
        /// <param name="subNodes">Subnodes of the current node</param>
        /// <param name="operatorType">Type of operator</param>
        internal BinaryOperatorNode(string text, IEnumerable<ExpressionNode> subNodes, ExpressionOperatorType operatorType)
            : base(text, subNodes, operatorType)
        {

        }


        #endregion

        #region methods

        /// <summary>
        /// Returns whether this expression is equal to argument expression
        /// </summary>
        /// <param name="expressionNode">Expression node that is used for check of equality</param>
        /// <returns>Value that specifies whether this expression is equal to argument</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            BinaryOperatorNode node = expressionNode as BinaryOperatorNode;
            if (node != null && (IsMultyCommunicative()))
            {
                // we should compare in cases such as: a=b AND b=c AND c=d and b=c AND a=b AND d=c

                if (Text == node.Text)
                {
                    // Operands are gathered only across runs of the same operator. An operand with
                    // another operator, such as an OR inside an AND chain, stays whole and is
                    // compared by its own Equals.
                    List<ExpressionNode> leftNodes = GetExpressionNodes(this);
                    List<ExpressionNode> rightNodes = GetExpressionNodes(node);
                    if (leftNodes.Count != rightNodes.Count)
                        return false;
                    else{
                        // Each pass pairs the first remaining left operand with the first equal
                        // right operand and removes both. Duplicates count, so a AND a AND b
                        // differs from a AND b AND b, because the second a finds no partner.
                        while (leftNodes.Count > 0)
                        {
                            bool currentIterationMatched = false;
                            for (int i = 0; i < rightNodes.Count; i++)
                            {
                                if (leftNodes[0].Equals(rightNodes[i]))
                                {
                                    leftNodes.RemoveAt(0);
                                    rightNodes.RemoveAt(i);
                                    currentIterationMatched = true;
                                    break;
                                }
                            }

                            if (!currentIterationMatched)
                                break;
                        }

                        // Since both lists started with equal counts, an empty left list means the
                        // right list is empty too.
                        return leftNodes.Count == 0;
                    }
                }

                // Both operators are chainable but their Text differs, as with AND against OR.
                return false;
            }
            else
            {
                // When the argument is a binary node, chainable operators never reach this branch,
                // so in practice the swapped-operand test matters only for = and <>.
                if (base.Equals(expressionNode))
                    return true;
                else if (node != null && (IsCommunicative()) && Text == node.Text &&
                       Childs[0].Equals(node.Childs[1]) && Childs[1].Equals(node.Childs[0]))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Flattens with an explicit stack. For (a AND b) AND (c OR d), the root pushes a AND b and
        /// keeps c OR d, then a AND b adds a and b, giving [c OR d, a, b]; this order does not
        /// matter to Equals.
        /// </summary>
        private static List<ExpressionNode> GetExpressionNodes(BinaryOperatorNode binaryOperatorNode)
        {
            List<ExpressionNode> nodes = new List<ExpressionNode>();
            Stack<BinaryOperatorNode> stackBinaryOperatorNodes = new Stack<BinaryOperatorNode>();

            stackBinaryOperatorNodes.Push(binaryOperatorNode);
            while (stackBinaryOperatorNodes.Count > 0)
            {
                BinaryOperatorNode stackNode = stackBinaryOperatorNodes.Pop();
                BinaryOperatorNode operatorNode = stackNode.Childs[0] as BinaryOperatorNode;
                if (operatorNode != null)
                {
                    if (operatorNode.Text == binaryOperatorNode.Text)
                    {
                        stackBinaryOperatorNodes.Push((BinaryOperatorNode)operatorNode);
                    }
                    else
                    {
                        nodes.Add(operatorNode);
                    }
                }
                else
                {
                    nodes.Add(stackNode.Childs[0]);
                }

                operatorNode = stackNode.Childs[1] as BinaryOperatorNode;
                if (operatorNode != null)
                {
                    if (operatorNode.Text == binaryOperatorNode.Text)
                    {
                        stackBinaryOperatorNodes.Push((BinaryOperatorNode)operatorNode);
                    }
                    else
                    {
                        nodes.Add(operatorNode);
                    }
                }
                else
                {
                    nodes.Add(stackNode.Childs[1]);
                }
            }

            return nodes;
        }

        private bool IsCommunicative()
        {
            // These are exact string matches, so only these spellings count as commutative.
            if (Text == "+" || Text == "*" || Text == "=" || Text == "&" || Text == "|" || Text == "^" || Text == "<>" || Text == "AND" || Text == "OR" || Text == "XOR")
                return true;

            return false;
        }

        private bool IsMultyCommunicative()
        {
            // This is the same set without = and <>, which are not treated as chainable.
            if (Text == "+" || Text == "*" || Text == "&" || Text == "|" || Text == "^" || Text == "AND" || Text == "OR" || Text == "XOR")
                return true;

            return false;
        }

        #endregion
    }
}
