using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Represents the implementation of the PARSE function.
    /// </summary>
    internal class ParseFunctionNode : FunctionNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParseFunctionNode"/> class.
        /// </summary>
        /// <param name="functionName">The value of the node.</param>
        /// <param name="parameters">The results of parsing the child nodes.</param>
        internal ParseFunctionNode(string functionName, IEnumerable<ExpressionNode> parameters)
            :
            base(functionName, parameters, null)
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

            result.Append(Text);
            result.Append("(");
            // The argument count is checked after the name and "(" are already appended, so a bad
            // node leaves partial text in the builder when this throws.
            if (Childs.Count != 2 && Childs.Count != 3)
            {
                throw new InvalidArgumentException(Resources.PARSEFUNCTIONPARAMS);
            }

            // Rendered as PARSE(value AS type) or PARSE(value AS type USING culture), in that
            // fixed child order.
            Childs[0].GetExpression(false, result);
            result.Append(" AS ");
            Childs[1].GetExpression(false, result);
            if (Childs.Count > 2)
            {
                result.Append(" USING ");
                Childs[2].GetExpression(false, result);
            }

            result.Append(")");
        }

        /// <summary>
        /// Determines whether the specified node is equal to the current object.
        /// </summary>
        /// <param name="expressionNode">Exporession to compare.</param>
        public override bool Equals(ExpressionNode expressionNode)
        {
            ParseFunctionNode castNode = expressionNode as ParseFunctionNode;
            // Text is not compared here, so two PARSE nodes with equal children are equal whatever
            // their function-name casing.
            if (castNode != null)
            {
                // Equal counts guarantee that the index in the loop is valid for both nodes.
                if (Childs.Count != castNode.Childs.Count)
                {
                    return false;
                }

                bool result = true;
                for (int i = 0; i < Childs.Count; i++)
                {
                    if (!Childs[i].Equals(castNode.Childs[i]))
                    {
                        result = false;
                        break;
                    }
                }

                return result;
            }
            return false;
        }
    }
}
