using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Space separated list of expressions.
    /// </summary>
    internal class ExpressionListNode : ExpressionNode
    {
        internal ExpressionListNode()
            : base(string.Empty, null)
        {
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current object.</param>
        /// <returns>true if objects are equal; otherwise, false.</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            ExpressionListNode compareNode = expressionNode as ExpressionListNode;
            if (compareNode != null)
            {
                if (compareNode.Childs.Count == Childs.Count)
                {
                    for (int i = 0; i < compareNode.Childs.Count; i++)
                    {
                        // Children are compared in order, so lists holding the same items in a
                        // different order are not equal.
                        if (!compareNode.Childs[i].Equals(Childs[i]))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// returns a valid Transact-SQL statement 
        /// string including the space delimited expression list.
        /// </summary>
        /// <param name="result">StringBuilder out parameter.</param>
        /// <exception cref="System.ArgumentNullException">result is null.</exception>
        protected override void GetExpression(StringBuilder result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            // Children are joined by single spaces with no brackets. An empty list writes nothing.
            bool first = true;
            foreach (ExpressionNode expressionNode in Childs)
            {
                if (!first)
                {
                    result.Append(" ");
                }
                else
                {
                    first = false;
                }
                expressionNode.GetExpression(false, result);
            }
        }
    }
}
