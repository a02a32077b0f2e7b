using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines CastFunctionNode that is base class for syntax nodes that represent Cast function in expression
    /// </summary>
    public class CastFunctionNode : FunctionNode
    {
        #region constructors

        /// <summary>
        /// Constructs CastFunctionNode
        /// </summary>
        /// <param name="parameters">Parameters of the AS function</param>
        internal CastFunctionNode(IEnumerable<ExpressionNode> parameters)
            : base("CAST", parameters, null)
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
            result.Append("(");
            // Text has already been appended when this throws. A partial "CAST(" can be left in
            // the caller's builder.
            if (Childs.Count != 2)
            {
                throw new InvalidArgumentException(Resources.CASTFUNCTIONPARAMS);
            }

            // The first child is the value and the second the target type, written as "CAST(value
            // AS type)".
            Childs[0].GetExpression(false, result);
            result.Append(" AS ");
            Childs[1].GetExpression(false, result);

            result.Append(")");
        }

        /// <summary>
		/// Returns whether specified expression is equal to this
		/// </summary>
		/// <param name="expressionNode">Expression node that is examined for equality</param>
		/// <returns>Value specifying whether specified node is equal to this</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            CastFunctionNode cfNode = expressionNode as CastFunctionNode;
            if (cfNode != null)
            {

                bool returnValue = true;
                // Children are compared positionally, and the loop runs over this node's child
                // count only.
                for (int i = 0; i < Childs.Count; i++)
                {
                    if (!(Childs[i].Equals(cfNode.Childs[i])))
                    {
                        returnValue = false;
                        break;
                    }
                }

                return returnValue;
            }
            return false;
        }
        #endregion
    }
}
