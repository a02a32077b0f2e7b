using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Represents a node for the OVER clause part for a ROWS or RANGE value (e.g. ROWS, RANGE, UNBOUNDED)
    /// </summary>
    internal class OverClauseRowsRangePartNode : ExpressionNode
    {
        /// <summary>
        /// Exactly one child is stored, so Childs[0] always exists for rendering and comparison.
        /// </summary>
        public OverClauseRowsRangePartNode(string text, ExpressionNode subNode)
            : base(text, new[] { subNode })
        {
        }

        /// <summary>
        /// Get reconstructed expression of this node and all child nodes.
        /// </summary>
        /// <param name="result">The StringBuilder used to create result.</param>
        protected override void GetExpression(StringBuilder result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            // Renders as the keyword, a space, then the sub-node, e.g. "UNBOUNDED PRECEDING" or
            // "ROWS BETWEEN ...".
            result.Append(Text);
            result.Append(" ");
            Childs[0].GetExpression(false, result);
        }

        /// <summary>
        /// Determines whether the specified node is equal to the current object.
        /// </summary>
        /// <param name="expressionNode">Expression node to compare</param>
        /// <returns>True if the expression nodes are equal, otherwise false</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            OverClauseRowsRangePartNode orbNode = expressionNode as OverClauseRowsRangePartNode;
            if (orbNode != null)
            {
                // The keyword is compared ordinally and case-sensitively, so "rows" and "ROWS"
                // differ unless the parser normalises them.
                if (!string.Equals(Text, orbNode.Text, StringComparison.Ordinal))
                {
                    return false;
                }

                // Only the single child is compared, matching the one-child layout the constructor
                // sets up.
                if (!Childs[0].Equals(orbNode.Childs[0]))
                {
                    return false;
                }

                return true;
            }

            return false;
        }
    }
}
