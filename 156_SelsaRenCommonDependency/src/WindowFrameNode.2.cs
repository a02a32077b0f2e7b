using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Represents a window frame node.
    /// </summary>
    /// <remarks>
    /// This node describes the bounding rows within a partition by specifying a starting point and an ending point.
    /// </remarks>
    internal class WindowFrameNode : ExpressionNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowFrameNode"/> class.
        /// </summary>
        /// <param name="subNodes">The enumerable of one or two nodes that describe the starting point and on optional ending point.</param>
        public WindowFrameNode(IEnumerable<ExpressionNode> subNodes)
            : base(string.Empty, subNodes)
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

            // One child is a lone start point, two children become a BETWEEN range; any other
            // count appends nothing.
            switch (Childs.Count)
            {
                case 1:
                    Childs[0].GetExpression(false, result);
                    break;
                case 2:
                    // For example, children "UNBOUNDED PRECEDING" and "CURRENT ROW" give "BETWEEN
                    // UNBOUNDED PRECEDING AND CURRENT ROW".
                    result.Append("BETWEEN ");
                    Childs[0].GetExpression(false, result);
                    result.Append(" AND ");
                    Childs[1].GetExpression(false, result);
                    break;
            }
        }

        /// <summary>
        /// Determines whether the specified node is equal to the current object.
        /// </summary>
        /// <param name="expressionNode">The expression node to compare.</param>
        /// <returns>
        /// True if the expression nodes are equal, otherwise false
        /// </returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            // A null argument throws instead of returning false, as in VariableNode.
            if (expressionNode == null)
            {
                throw new ArgumentNullException("expressionNode");
            }

            WindowFrameNode windowFrameNode = expressionNode as WindowFrameNode;
            if (windowFrameNode != null)
            {
                // A start-only frame never equals a BETWEEN frame, even when the start points
                // match.
                if (Childs.Count != windowFrameNode.Childs.Count)
                {
                    return false;
                }

                // Start and end points are compared in position, so swapped bounds are unequal.
                for (int i = 0; i < Childs.Count; i++)
                {
                    if (!Childs[i].Equals(windowFrameNode.Childs[i]))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }
    }
}
