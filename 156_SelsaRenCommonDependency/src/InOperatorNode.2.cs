using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines InOperatorNode that is base class for syntax nodes that represent SQL IN operator in expression
    /// </summary>
    public class InOperatorNode : OperatorNode
    {
        #region constructors

        /// <summary>
        /// Constructs InOperatorNode
        /// </summary>
        /// <param name="text">String that represents SQL IN operator in expression</param>
        /// <param name="subNodes">Subnodes of the current node</param>
        internal InOperatorNode(string text, IEnumerable<ExpressionNode> subNodes)
            : base(text.ToUpperInvariant(), subNodes, ExpressionOperatorType.Relational)
        {

        }

        #endregion

        #region methods


        /// <summary>
        /// Gets string value of the node
        /// </summary>
        /// <param name="result">StringBuilder object</param>
        protected override void GetExpression(StringBuilder result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            for (int i = 0; i < Childs.Count; i++)
            {
                // Child 0 is the tested value and the rest are list items. For example, x, 1, 2
                // write "x IN (1, 2)".
                Childs[i].GetExpression(IsNeedBrackets(Childs[i]), result);
                if (i == 0)
                {
                    result.AppendFormat(" {0} (", Text);
                }
                else
                {
                    result.Append(", ");
                }
            }
            // This drops the ", " after the last item. It relies on at least one list item
            // existing; with only Childs[0] it would trim the opening " (" instead.
            result.Remove(result.Length - 2, 2);
            result.Append(")");
        }

        /// <summary>
        /// Returns whether this expression is equal to argument expression
        /// </summary>
        /// <param name="expressionNode">Expression node that is used for check of equality</param>
        /// <returns>Value that specifies whether this expression is equal to argument</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            bool equal = false;
            InOperatorNode node = expressionNode as InOperatorNode;

            if (node != null)
            {
                if (Childs.Count == node.Childs.Count)
                {
                    if (Text == node.Text)
                    {
                        // The tested value must match positionally, while list items may be in any
                        // order.
                        if (Childs[0].Equals(node.Childs[0]))
                        {
                            bool[] matchedNodes = new bool[node.Childs.Count];
                            for (int i = 0; i < matchedNodes.Length; i++)
                            {
                                matchedNodes[i] = false;
                            }

                            // Each list item claims a distinct unmatched partner, so (1, 1, 2)
                            // does not equal (1, 2, 2). Index 0 in matchedNodes is never used.
                            for (int i = 1; i < Childs.Count; i++)
                            {
                                bool found = false;
                                for (int j = 1; j < node.Childs.Count; j++)
                                {
                                    if (!(matchedNodes[j]))
                                    {
                                        if (node.Childs[j].Equals(Childs[i]))
                                        {
                                            matchedNodes[j] = true;
                                            found = true;
                                            break;
                                        }
                                    }
                                }
                                if (!found)
                                    return false;
                            }

                            // Counts are equal and every item found a partner, so this can only
                            // confirm the one-to-one match.
                            for (int i = 1; i < matchedNodes.Length; i++)
                            {
                                if (!(matchedNodes[i])) 
                                    return false;
                            }

                            equal = true;
                        }
                    }
                }
            }
            return equal;
        }
        #endregion

    }
}
