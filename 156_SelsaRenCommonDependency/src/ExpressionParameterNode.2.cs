using System;
using System.Text;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines ExpressionParameterNode type
    /// </summary>
    public class ExpressionParameterNode : ExpressionNode
    {
        #region constructors

        /// <summary>
        /// Constructs ExpressionParameterNode
        /// </summary>
        /// <param name="text">Parameter text</param>
        /// <param name="expression">Expression after text or NULL</param>
        internal ExpressionParameterNode(string text, ExpressionNode expression)
			:base(text, expression == null ? new ExpressionNode[0] : new ExpressionNode[] {expression})
        {
        }

        #endregion

        #region methods

        /// <summary>
        /// Gets the node or its subnode's value
        /// </summary>
        public override string Value
        {
            // The value is the concatenated values of the children only. The parameter's own Text
            // is not part of it.
            get
            {
                StringBuilder value = new StringBuilder();
                foreach (ExpressionNode node in Childs)
                {
                    value.Append(node.Value);
                }
                return value.ToString();
            }
        }

        /// <summary>
        /// Returns whether this expression is equal to argument expression.
        /// </summary>
        /// <param name="expressionNode">Expression node that is used for check of equality.</param>
        /// <returns>Value that specifies whether this expression is equal to argument.</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            ExpressionParameterNode node = expressionNode as ExpressionParameterNode;
            if (node == null)
            {
                return false;
            }

            // The parameter text is compared without regard to case, while the children must still
            // match exactly.
            if (!String.Equals(Text, node.Text, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (Childs.Count != node.Childs.Count)
            {
                return false;
            }

            for (int i = 0; i < Childs.Count; i++)
            {
                if (!(Childs[i].Equals(node.Childs[i])))
                {
                    return false;
                }
            }

            return true;

        }

        /// <summary>
		/// Gets string value of the node
		/// </summary>
		/// <param name="result">StringBuilder object</param>
        protected override void GetExpression(StringBuilder result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            bool space = false;

            // The text and the following expression are separated by one space. The space is
            // written only when both are present.
            if (!String.IsNullOrEmpty(Text))
            {
                result.Append(Text);
                space = true;
            }
            foreach (ExpressionNode node in Childs)
            {
                if (space)
                {
                    result.Append(" ");
                    space = false;
                }
                node.GetExpression(false, result);

            }
        }
        #endregion

    }
}
