using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines LikeOperatorNode that is base class for syntax nodes that represent LIKE operator in expression
    /// </summary>
    public class LikeOperatorNode : OperatorNode
    {
        #region constructors

        /// <summary>
        /// Constructs LikeOperatorNode
        /// </summary>
        /// <param name="text">String that represents SQL LIKE operator in expression</param>
        /// <param name="subNodes">Subnodes of the current node</param>
        internal LikeOperatorNode(string text, IEnumerable<ExpressionNode> subNodes)
            : base(text.ToUpper(System.Globalization.CultureInfo.InvariantCulture), subNodes, ExpressionOperatorType.Relational)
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

            // For example, name, 'a%' writes "name LIKE 'a%'". Bracketing depends on operand
            // precedence.
            Childs[0].GetExpression(IsNeedBrackets(Childs[0]), result);
            result.AppendFormat(" {0} ", Text);
            Childs[1].GetExpression(IsNeedBrackets(Childs[1]), result);
            // An optional third child is the escape character, written after ESCAPE without
            // brackets.
            if (Childs.Count == 3)
            {
                result.Append(" ESCAPE ");
                Childs[2].GetExpression(false, result);
            }
        }

        #endregion
    }
}
