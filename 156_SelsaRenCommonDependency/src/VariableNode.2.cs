using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Represents a variable.
    /// </summary>
    public class VariableNode : IdentifierNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VariableNode"/> class.
        /// </summary>
        /// <param name="text">The name of variable.</param>
        internal VariableNode(string text)
            : base(text)
        {
            // For case-insensitive databases use the lower case version
            if (ObjectReference.IdComparer.CaseInsensitive)
            {
                // Lower-casing at construction makes the rendered text canonical, so "@Var" and
                // "@var" reconstruct identically.
                Text = Text.ToLowerInvariant();
            }
        }

        #region ExpressionNode Overrides

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="expressionNode">The variable node</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="VariableNode"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            // Unlike most sibling nodes, a null argument throws here instead of returning false.
            if (expressionNode == null)
            {
                throw new ArgumentNullException("expressionNode");
            }

            VariableNode variableNode = expressionNode as VariableNode;
            // The identifier comparer decides the result, so equality follows the database's case
            // sensitivity instead of ordinal comparison.
            if (variableNode != null && ObjectReference.IdComparer.CompareString(variableNode.Text, Text))
            {
                return true;
            }
            return false;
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

            // Text is already lower-cased for case-insensitive databases, so the output may differ
            // in case from the source.
            result.Append(Text);
        }

        #endregion
    }
}
