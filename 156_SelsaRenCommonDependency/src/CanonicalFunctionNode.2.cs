using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines CanonicalFunctionNode that is base class for syntax nodes that represent Canonical function in expression
    /// </summary>
    public class CanonicalFunctionNode : FunctionNode
    {
        #region constructors

        /// <summary>
        /// Constructs CanonicalFunctionNode
        /// </summary>
        /// <param name="parameters">Parameters of the canonical function</param>
        internal CanonicalFunctionNode(IEnumerable<ExpressionNode> parameters)
            : base("fn", parameters, null)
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

            // Childs[0] holds the function name, so a node without children cannot be written.
            if (Childs.Count < 1)
            {
                throw new InvalidArgumentException(Resources.CANONICALFUNCTIONPARAMETERS);
            }

            result.Append("{ ");
            result.Append(Text);
            result.Append(" ");
            // The name is written through Value, not GetExpression, so it is never bracketed or
            // re-quoted.
            result.Append(Childs[0].Value);
            if (Childs.Count == 1)
            {
                // A call with no arguments yields "{ fn NAME() }". With arguments the text closes
                // as ")}", with no space before the brace.
                result.Append("() }");
                return;
            }

            result.Append("(");
            for (int i = 1; i < Childs.Count; i++)
            {
                Childs[i].GetExpression(false, result);
                if (i < Childs.Count - 1)
                    result.Append(", ");
            }
            result.Append(")}");
        }

        /// <summary>
        /// Returns whether specified expression is equal to this
        /// </summary>
        /// <param name="expressionNode">Expression node that is examined for equality</param>
        /// <returns>Value specifying whether specified node is equal to this</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            CanonicalFunctionNode cfNode = expressionNode as CanonicalFunctionNode;
            // Children, including the name, are compared in order. Argument order matters here,
            // unlike for IN.
            if (cfNode != null && cfNode.Childs.Count == Childs.Count)
            {
                bool returnValue = true;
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
