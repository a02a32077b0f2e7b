using System;
using System.Linq;
using System.Text;


namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines IdentifierListNode
    /// </summary>
    public class IdentifierListNode : ExpressionNode
    {
        #region constructors

        /// <summary>
        /// Constructs IdentifierListNode. 
        /// </summary>
        internal IdentifierListNode() : base(String.Empty, null)
        {
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Gets string value of the node
        /// </summary>
        /// <param name="result">StringBuilder object</param>
        protected override void GetExpression(StringBuilder result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            bool first = true;

            // For example, children a and b write "(a, b)". An empty list writes "()".
            result.Append('(');
            // Every child is cast to IdentifierNode. Any other child type throws
            // InvalidCastException here.
            foreach (IdentifierNode node in Childs)
            {
                if (first)
                    first = false;
                else
                {
                    result.Append(", ");
                }

                node.GetExpression(false, result);
            }
            result.Append(')');
        }

        /// <summary>
        /// Returns whether this expression is equal to argument expression.
        /// </summary>
        /// <param name="expressionNode">Expression node that is used for check of equality.</param>
        /// <returns>Value that specifies whether this expression is equal to argument.</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            IdentifierListNode node = expressionNode as IdentifierListNode;
            if (node != null && node.Childs.Count == Childs.Count)
            {
                // Identifier order is significant.
                for (int i = 0; i < node.Childs.Count; i++)
                {
                    if (!(node.Childs[i].Equals(Childs[i])))
                        return false;
                }

                return true;
            }

            return false;
        }

        #endregion methods
    }

}
