using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Represents a database's build in function (e.g. AVG() )
    /// </summary>
    public class BuildInFunctionNode : FunctionNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BuildInFunctionNode"/> class.
        /// </summary>
        /// <param name="text">The name f the function.</param>
        /// <param name="parameters">The function's parameters.</param>
        internal BuildInFunctionNode(string text, IEnumerable<ExpressionNode> parameters)
            : this(text, parameters, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BuildInFunctionNode"/> class.
        /// </summary>
        /// <param name="text">The name f the function.</param>
        /// <param name="parameters">The function's parameters.</param>
        /// <param name="overClause">Additional information about the types of objects the function is to operate on.</param>
        internal BuildInFunctionNode(string text, IEnumerable<ExpressionNode> parameters, OverClauseNode overClause)
            : base(text.ToUpper(CultureInfo.InvariantCulture), parameters, overClause)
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

            // Text was upper-cased with the invariant culture in the constructor, so "avg" and
            // "AVG" both render as "AVG".
            result.Append(Text);
            result.Append("(");
            GetParametersValue(result);
            result.Append(")");

            if (OverClause != null)
            {
                result.Append(" ");
                // The OVER clause is written after a single space, e.g. "ROW_NUMBER() OVER (...)".
                OverClause.GetExpression(false, result);
            }
        }
        
        /// <summary>
        /// Determines whether the specified node is equal to the current object.
        /// </summary>
        /// <param name="expressionNode">Exporession to compare.</param>
        public override bool Equals(ExpressionNode expressionNode)
        {
            BuildInFunctionNode bifNode = expressionNode as BuildInFunctionNode;
            // The name comparison is ordinal, but both names were upper-cased on construction, so
            // differently cased spellings of one function still match.
            if (bifNode != null && string.Equals(Text, bifNode.Text,StringComparison.Ordinal))
            {
                // Differing parameter counts end the check early, so the loop below always runs
                // over the full, equal count.
                if (Childs.Count != bifNode.Childs.Count)
                {
                    return false;
                }

                for (int i = 0; i < Math.Min(Childs.Count, bifNode.Childs.Count); i++)
                {
                    if (!Childs[i].Equals(bifNode.Childs[i]))
                    {
                        return false;
                    }
                }

                // Two null OVER clauses count as equal, while exactly one null makes the nodes
                // differ.
                if (OverClause != null)
                {
                    if (!OverClause.Equals(bifNode.OverClause))
                    {
                        return false;
                    }
                }
                else if (bifNode.OverClause != null)
                {
                    return false;
                }

                return true;
            }

            return false;
        }
    }
}
