/*
 * Node for a SQL CASE expression. Childs[0] holds the input expression, or null for a searched
 * CASE, and an optional Childs[1] holds the ELSE result, while the WHEN/THEN pairs are kept
 * separately in m_whenList. GetExpression writes CASE, the input, each pair and the ELSE on their
 * own lines, then END. Equals compares the children by position but accepts the WHEN/THEN pairs in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Dependency.Properties;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines CaseExpressionNode 
    /// </summary>
    public class CaseExpressionNode : ExpressionNode
    {
        #region fields

        /// <summary>
        /// Holds WHEN conditions (Key) paired with THEN results (Value) in source order; rendering
        /// keeps this order and equality ignores it.
        /// </summary>
        private readonly List<KeyValuePair<ExpressionNode, ExpressionNode>> m_whenList =
            new List<KeyValuePair<ExpressionNode, ExpressionNode>>();

        #endregion

        #region constructors

        /// <summary>
        /// Constructs CaseExpressionNode
        /// </summary>
        /// <param name="subNodes">Subnodes of the current node</param>
        /// <param name="whenList">When sub node</param>
        /// <param name="thenList">Then sub node</param>
        internal CaseExpressionNode(IEnumerable<ExpressionNode> subNodes, IList<ExpressionNode> whenList,
                                    IList<ExpressionNode> thenList)
            : base("CASE", subNodes)
        {
            // The two lists are paired by index, so their lengths must match.
            if (whenList.Count != thenList.Count)
                throw new InvalidArgumentException(Resources.CASEEXPRESSIONELEMENTS);

            int count = whenList.Count;
            for (int i = 0; i < count; i++)
            {
                m_whenList.Add(new KeyValuePair<ExpressionNode, ExpressionNode>(whenList[i], thenList[i]));
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Gets case sub node value
        /// </summary>
        /// <param name="result">StringBuilder object</param>
        protected void GetCaseSubNodeValue(StringBuilder result)
        {
            if (result == null)
                throw new ArgumentNullException("result");
            // A null first child means there is no input expression, so the WHEN lines follow CASE
            // directly. Childs must hold at least one entry, even if it is null.
            if (Childs[0] != null)
            {
                result.Append(' ');
                Childs[0].GetExpression(false, result);
            }
        }

        /// <summary>
        /// Gets else subnode value
        /// </summary>
        /// <param name="result">StringBuilder object</param>
        protected void GetElseSubNodeValue(StringBuilder result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            // The ELSE child is optional and may be either absent or null.
            if (Childs.Count > 1 && Childs[1] != null)
            {
                result.Append("\r\n ELSE ");
                Childs[1].GetExpression(false, result);
            }
        }

        /// <summary>
        /// Gets when subnodes
        /// </summary>
        /// <param name="result">StringBuilder object</param>
        protected void GetWhenSubNodesValue(StringBuilder result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            foreach (KeyValuePair<ExpressionNode, ExpressionNode> item in m_whenList)
            {
                result.Append("\r\n WHEN ");
                item.Key.GetExpression(false, result);
                result.Append(" THEN ");
                item.Value.GetExpression(false, result);
            }
        }

        /// <summary>
        /// Gets expression
        /// </summary>
        /// <param name="result">Resulting string</param>
		protected override void GetExpression(StringBuilder result)
        {
            if (result == null)
                throw new ArgumentNullException("result");
            // With input x, one pair 1 and 'a', and ELSE 'b', the output is CASE x followed by
            // WHEN 1 THEN 'a', ELSE 'b' and END, each of the last three starting on a new line
            // after CR LF.
            result.Append(Text);
            GetCaseSubNodeValue(result);
            GetWhenSubNodesValue(result);
            GetElseSubNodeValue(result);
            result.Append("\r\nEND");
        }

        /// <summary>
        /// Returns whether specified expression node is the same as this
        /// </summary>
        /// <param name="expressionNode">Expression node that is used for comparison</param>
        /// <returns>Value specifying whether specified expression node is the same as this</returns>
        public override bool Equals(ExpressionNode expressionNode)
        {
            // A null argument throws instead of returning false.
            if (expressionNode == null)
                throw new ArgumentNullException("expressionNode");

            CaseExpressionNode node = expressionNode as CaseExpressionNode;
            if (node == null) return false;

            if (Childs.Count != expressionNode.Childs.Count) return false;

            if (m_whenList.Count != node.m_whenList.Count) return false;

            for (int i = 0; i < Childs.Count; i++)
            {
                // Null children must sit at the same positions; non-null children are compared
                // with their own Equals.
                if ((Childs[i] == null) != (node.Childs[i] == null))
                    return false;
                if (Childs[i] != null && node.Childs[i] != null && !Childs[i].Equals(node.Childs[i]))
                    return false;
            }

            // With no WHEN pairs, the children alone decide equality.
            if (m_whenList.Count == 0) return true;

            bool[] matchedExpr = new bool[m_whenList.Count];
            for (int i = 0; i < matchedExpr.Length; i++)
                matchedExpr[i] = false;

            // Each pair of this node claims the first unclaimed equal pair of the other node, so
            // duplicates are counted and order is ignored. For example, WHEN 1 THEN 'a' WHEN 2
            // THEN 'b' equals the same two pairs listed in reverse.
            foreach (KeyValuePair<ExpressionNode, ExpressionNode> item in m_whenList)
            {
                bool matched = false;
                for (int i = 0; i < node.m_whenList.Count; i++)
                {
                    if (matchedExpr[i]) continue;

                    if (item.Key.Equals(node.m_whenList[i].Key) &&
                        item.Value.Equals(node.m_whenList[i].Value))
                    {
                        matchedExpr[i] = true;
                        matched = true;
                        break;
                    }
                }
                if (!matched) return false;
            }

            // Confirms that every pair of the other node was claimed.
            foreach (bool exp in matchedExpr) if (!exp) return false;

            return true;

        }

        #endregion

    }
}
