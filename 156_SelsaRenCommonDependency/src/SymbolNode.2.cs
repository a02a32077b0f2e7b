using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Represents a text symbol node
    /// </summary>
    public class SymbolNode : ExpressionNode
    {
        /// <summary>
        /// Reference
        /// </summary>
        protected ObjectRef objRef;

        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolNode"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        internal SymbolNode(string text)
            : base(text, null)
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

            // The text is written unchanged, with no quoting or case change.
            result.Append(Text);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="expressionNode">The variable node.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="SymbolNode" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            // This is a type test, so a subclass of SymbolNode with the same text also counts as
            // equal.
            SymbolNode node = expressionNode as SymbolNode;
            
            // The default string equality is ordinal and case-sensitive, so symbols differing only
            // in case are unequal.
            return node != null && Text.Equals(node.Text);
        }
    }
}
