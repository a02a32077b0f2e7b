using System;
using System.Linq;
using System.Text;


namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines ExpressionListNode
    /// </summary>
    internal class ExpressionListNode : ExpressionNode
    {
        /// <summary>
        /// Constructs ExpressionListNode. 
        /// </summary>
        internal ExpressionListNode()
            : base(String.Empty, null)
        {
        }

        /// <summary>
		/// Gets string value of the node
		/// </summary>
		/// <param name="result">StringBuilder object</param>
		protected override void GetExpression(StringBuilder result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            // Items are joined with single spaces, with no commas and no enclosing brackets.
            bool first = true;
            foreach (ExpressionNode node in Childs)
            {
                if (first)
                    first = false;
                else
                {
                    result.Append(" ");
                }

                node.GetExpression(false, result);
            }
        }



        /// <summary>
        /// Returns whether this expression is equal to argument expression.
        /// </summary>
        /// <param name="expressionNode">Expression node that is used for check of equality.</param>
        /// <returns>Value that specifies whether this expression is equal to argument.</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            ExpressionListNode node = expressionNode as ExpressionListNode;
            // Equality is positional and needs equal counts. Two empty lists are equal.
            if (node != null && node.Childs.Count == Childs.Count)
            {
                for (int i = 0; i < node.Childs.Count; i++)
                {
                    if (!(node.Childs[i].Equals(Childs[i])))
                        return false;
                }

                return true;
            }

            return false;
        }
    }
}
