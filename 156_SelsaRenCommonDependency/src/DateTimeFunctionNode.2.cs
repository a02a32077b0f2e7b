using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Dependency
{
    internal class DateTimeFunctionNode : BuildInFunctionNode
    {

        #region constructors

        internal DateTimeFunctionNode(string text, IEnumerable<ExpressionNode> parameters, OverClauseNode overClauseNode)
            : base(text.ToUpperInvariant(), parameters, overClauseNode)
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
            // The output is NAME(part, arg, ...). Only the first child is unquoted, since it is a
            // date-part keyword and not a literal.
            result.Append(Text);
            result.Append("(");
            if (Childs != null)
            {
                bool hasParameters = false;
                bool first = true;
                foreach (ExpressionNode param in Childs)
                {
                    if (first)
                    {
                        first = false;
                        string x = param.Value;
                        ObjectRef.UnqouteString(ref x);
                        result.Append(x);
                    }
                    else
                        param.GetExpression(false, result);
                    // A separator follows every parameter, and the trailing ", " is cut off
                    // afterwards. No parameters give "NAME()".
                    result.Append(", ");
                    hasParameters = true;
                }
                if (hasParameters)
                    result.Remove(result.Length - 2, 2);
            }
            result.Append(")");
        }


        /// <summary>
        /// Returns whether specified expression is equal to this
        /// </summary>
        /// <param name="expressionNode">Expression node that is examined for equality</param>
        /// <returns>Value specifying whether specified node is equal to this</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            return expressionNode is DateTimeFunctionNode && base.Equals(expressionNode);
        }

        #endregion

    }
}
