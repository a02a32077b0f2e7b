/*
 * Compares two-operand operator nodes for equality while treating some operators as
 * order-independent. For operators whose chains can be regrouped, Equals uses GetExpressionNodes
 * to gather the operands of a whole run of the same operator and matches them as a multiset. For
 * the other commutative operators it also accepts the two children in swapped order. Anything else
 * falls back to the base comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Dependency
{
    internal class BinaryOperatorNode : OperatorNode
    {
        internal BinaryOperatorNode(string text, 
			IEnumerable<ExpressionNode> subNodes,
			ExpressionOperatorType operatorType)
            : base(text, subNodes, operatorType)
        {
        }

        public override bool Equals(ExpressionNode expressionNode)
        {
            BinaryOperatorNode compareNode = expressionNode as BinaryOperatorNode;
            // When both nodes are binary and this operator is multi-commutative, the answer is
            // decided in this block alone and base.Equals is never consulted.
            if (compareNode != null && IsMultyCommunicative())
            {
                // Equal text and communativity means operator of form " x o y o z ... "
                if (Text == compareNode.Text)
                {
                    List<ExpressionNode> expressionNodes1;
                    List<ExpressionNode> expressionNodes2;

                    // Example: (a + b) + c flattens to the operands a, b, c and c + (b + a) to c,
                    // b, a; the counts are equal and every operand has a partner, so the nodes are
                    // equal.
                    expressionNodes1 = GetExpressionNodes(this);
                    expressionNodes2 = GetExpressionNodes(compareNode);
                    if (expressionNodes1.Count != expressionNodes2.Count)
                    {
                        return false;
                    }

                    // Each operand of the first list is removed together with its first equal
                    // partner in the second, so duplicates must match in number: with a + a
                    // against a + b, the second a finds no partner and the result is false.
                    while (expressionNodes1.Count > 0)
                    {
                        bool found = false;
                        for (int i = 0; i < expressionNodes2.Count; i++)
                        {
                            if (expressionNodes1[0].Equals(expressionNodes2[i]))
                            {
                                expressionNodes1.RemoveAt(0);
                                expressionNodes2.RemoveAt(i);
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            break;
                        }
                    }
                    // True only if every operand found a partner; because the counts were equal,
                    // the second list is then empty as well.
                    return expressionNodes1.Count == 0;
                }
                return false;
            }
            else if (base.Equals(expressionNode))
            {
                return true;
            }

            // Reached for commutative operators that are not flattened, such as = and <>, once the
            // base comparison has failed: a = b equals b = a. Only Childs[0] and Childs[1] are
            // read.
            return compareNode != null && IsCommunicative() &&
                Text == compareNode.Text &&
                Childs[0].Equals(compareNode.Childs[1]) &&
                Childs[1].Equals(compareNode.Childs[0]);
        }

        /// <summary>
        /// Collects the leaves of a same-operator chain using an explicit stack. A child that is a
        /// binary node with the root's Text is pushed and expanded later. Any other child,
        /// including a binary node with a different operator, is kept as one operand. Only the
        /// first two children of each node are read.
        /// </summary>
        private static List<ExpressionNode> GetExpressionNodes(BinaryOperatorNode binaryOperatorNode)
        {
            List<ExpressionNode> result;
            Stack<BinaryOperatorNode> stack;

            stack = new Stack<BinaryOperatorNode>();
            result = new List<ExpressionNode>();
            stack.Push(binaryOperatorNode);
            while (stack.Count > 0)
            {
                BinaryOperatorNode current;
                current = stack.Pop();

                // For Childs[0]
                BinaryOperatorNode childCurr;
                childCurr = current.Childs[0] as BinaryOperatorNode;
                if (childCurr != null)
                {
                    if (childCurr.Text == binaryOperatorNode.Text)
                    {
                        stack.Push(childCurr);
                    }
                    else
                    {
                        result.Add(childCurr);
                    }
                }
                else
                {
                    result.Add(current.Childs[0]);
                }

                // For Childs[1]
                childCurr = current.Childs[1] as BinaryOperatorNode;
                if (childCurr != null)
                {
                    if (childCurr.Text == binaryOperatorNode.Text)
                    {
                        stack.Push(childCurr);
                    }
                    else
                    {
                        result.Add(childCurr);
                    }
                }
                else
                {
                    result.Add(current.Childs[1]);
                }
            }
            return result;
        }

        /// <summary>
        /// Verifies if operator is communicative (x + y = y + x).
        /// </summary>
        /// <returns></returns>
        private bool IsCommunicative()
        {
            // Text is matched case-sensitively against this set; a match allows the two children
            // to be compared in swapped order.
            if (Text == "+" ||
                Text == "*" ||
                Text == "=" ||
                Text == "&" ||
                Text == "|" ||
                Text == "^" ||
                Text == "<>" ||
                Text == "AND" ||
                Text == "OR" ||
                Text == "XOR")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Verifies if operator is multiple communicative 
        /// (((x + y) + z) + w = w + (y + z) + x).
        /// </summary>
        /// <returns></returns>
        private bool IsMultyCommunicative()
        {
            // Operators whose chains are flattened; = and <> are absent here, so for them only a
            // direct swap of the two children counts as equal.
            if (Text == "+" ||
                Text == "*" ||
                Text == "&" ||
                Text == "|" ||
                Text == "^" ||
                Text == "AND" ||
                Text == "OR" ||
                Text == "XOR")
            {
                return true;
            }
            return false;
        }
    }
}
