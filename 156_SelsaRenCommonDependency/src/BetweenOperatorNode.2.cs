using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines BetweenOperatorNode that is base class for syntax nodes that represent SQL BETWEEN operator in expression
    /// </summary>
    public class BetweenOperatorNode : OperatorNode
    {
        #region constructors

        /// <summary>
        /// Constructs BetweenOperatorNode
        /// </summary>
        /// <param name="text">String that represents SQL BETWEEN operator in expression</param>
        /// <param name="subNodes">Subnodes of the current node</param>
        internal BetweenOperatorNode(string text, IEnumerable<ExpressionNode> subNodes)
            : base(text.ToUpperInvariant(), subNodes, ExpressionOperatorType.Relational)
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

            // Childs[0] is the tested value, Childs[1] the lower bound and Childs[2] the upper
            // bound; the node needs at least three children. For example, children x, 1, 10 write
            // "x BETWEEN 1 AND 10". Each operand is bracketed only when IsNeedBrackets says so.
            Childs[0].GetExpression(IsNeedBrackets(Childs[0]), result);
            result.AppendFormat(" {0} ", Text);
            Childs[1].GetExpression(IsNeedBrackets(Childs[1]), result);
            result.Append(" AND ");
            Childs[2].GetExpression(IsNeedBrackets(Childs[2]), result);
        }
        #endregion

    }
}
