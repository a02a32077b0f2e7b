using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Represents a node for an expresion list in an order by clause.
    /// </summary>
    internal class OrderByExpressionListNode : ExpressionNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrderByExpressionListNode"/> class.
        /// </summary>
        internal OrderByExpressionListNode()
            : base(string.Empty, null)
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

            // Children are joined with ", " and get no leading separator; an empty list renders
            // nothing.
            bool isFirst = true;
            foreach (ExpressionNode expressionNode in Childs)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    result.Append(", ");
                }

                // Each child renders its own text, including any ASC or DESC it holds.
                expressionNode.GetExpression(false, result);
            }
        }

        /// <summary>
        /// Determines whether the specified node is equal to the current object.
        /// </summary>
        /// <param name="expressionNode">Exporession to compare.</param>
        public override bool Equals(ExpressionNode expressionNode)
        {
            OrderByExpressionListNode oeln = expressionNode as OrderByExpressionListNode;

            // Lists of different length are never equal, and two empty lists are equal.
            if (oeln != null && oeln.Childs.Count == Childs.Count)
            {
                // Order matters: "a, b" and "b, a" compare as different lists.
                for (int i = 0; i < oeln.Childs.Count; i++)
                {
                    if (!oeln.Childs[i].Equals(Childs[i]))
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
