using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Dependency
{
    internal class NextValueForNode : BuildInFunctionNode
    {

        #region constructors

        internal NextValueForNode(IEnumerable<ExpressionNode> parameters, OverClauseNode overClauseNode)
            : base("NEXT VALUE FOR", parameters, overClauseNode)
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
            result.Append(Text);
            result.Append(" ");
            // The sequence name follows the keyword. An OVER clause, if any, is appended after one
            // space.
            GetParametersValue(result);

            if (OverClause != null)
            {
                result.Append(" ");
                OverClause.GetExpression(false, result);
            }
        }

        /// <summary>
        /// Returns whether specified expression is equal to this
        /// </summary>
        /// <param name="expressionNode">Expression node that is examined for equality</param>
        /// <returns>Value specifying whether specified node is equal to this</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            NextValueForNode functionNode = expressionNode as NextValueForNode;
            if (functionNode != null)
            {
                // The type check keeps a NEXT VALUE FOR node from equalling some other built-in
                // function. The rest of the comparison is done by the base class.
                return base.Equals(functionNode);
            }
            return false;
        }

        #endregion methods
    }
}
