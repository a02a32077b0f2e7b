using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines IsNULLOperatorNode that is base class for syntax nodes that represent SQL IS NULL operator in expression
    /// </summary>
    public class IsNULLOperatorNode : OperatorNode
    {
        #region constructors

        /// <summary>
        /// Constructs IsNULLOperatorNode
        /// </summary>
        /// <param name="text">String that represents SQL IS NULL operator in expression</param>
        /// <param name="subNodes">Subnodes of the current node</param>
        internal IsNULLOperatorNode(string text, IEnumerable<ExpressionNode> subNodes)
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

            Childs[0].GetExpression(IsNeedBrackets(Childs[0]), result);
            // Text already holds the full "IS NULL" or "IS NOT NULL" wording. The output ends with
            // a trailing space.
            result.AppendFormat(" {0} ", Text);
        }

        #endregion

    }
}
