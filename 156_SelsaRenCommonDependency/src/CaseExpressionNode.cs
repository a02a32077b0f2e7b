/*
 * Models a CASE expression. Childs holds the optional input expression at index 0 and the optional
 * ELSE result at index 1, and the WHEN/THEN pairs are kept in a separate list. Equality requires
 * the same children in order but accepts the WHEN branches in any order, pairing each with a
 * distinct pair of the other node. GetExpression writes CASE, the input, each WHEN ... THEN, the
 * ELSE and END, starting each clause after CASE on a new line with CRLF breaks.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Conditional case expression node.
    /// </summary>
    public class CaseExpressionNode : ExpressionNode
    {
        #region fields

        /// <summary>
        /// Each entry pairs a WHEN condition (Key) with its THEN result (Value), stored in the
        /// order passed to the constructor; that order is used when writing.
        /// </summary>
        private readonly List<KeyValuePair<ExpressionNode, ExpressionNode>> m_whenList;

        #endregion

        #region constructor

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="subNodes">Input expression subnodes.</param>
        /// <param name="whenList">The collection of when statements' condition for expressions.</param>
        /// <param name="thenList">The collection of then statements' condition for expressions.</param>
        internal CaseExpressionNode(
            IEnumerable<ExpressionNode> subNodes, 
            IList<ExpressionNode> whenList, 
            IList<ExpressionNode> thenList)
            : base("CASE", subNodes)
        {
            // The two lists are zipped by index, so lists of different lengths are rejected before
            // any pair is built; for example, two conditions with one result throws.
            if (whenList.Count != thenList.Count)
            {
                throw new InvalidArgumentException(Properties.Resources.CASEEXPRESSIONELEMENTS);
            }
            m_whenList = new List<KeyValuePair<ExpressionNode, ExpressionNode>>();
            for (int i = 0, n = whenList.Count; i < n; i++)
            {
                m_whenList.Add(
                    new KeyValuePair<ExpressionNode, ExpressionNode>(whenList[i], thenList[i]));
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Determines whether the specified <see cref="ExpressionNode"/> is equal to 
        /// the current <see cref="ExpressionNode"/>.
        /// </summary>
        /// <param name="expressionNode">The <see cref="ExpressionNode"/> to compare with the current
        /// <see cref="ExpressionNode"/>.</param>
        /// <returns>true if the nodes are equal; otherwise, false.</returns>
        /// <exception cref="System.ArgumentNullException">expressionNode is null.</exception>
        public override bool Equals(ExpressionNode expressionNode)
        {
            if (expressionNode == null)
            {
                throw new ArgumentNullException("expressionNode");
            }

            CaseExpressionNode castedExpressionNode = expressionNode as CaseExpressionNode;
            if (castedExpressionNode == null)
            {
                return false;
            }

            // Child counts are compared first so that the index loop below can read both child
            // lists at the same position.
            if (Childs.Count != expressionNode.Childs.Count)
            {
                return false;
            }

            if (m_whenList.Count != castedExpressionNode.m_whenList.Count)
            {
                return false;
            }

            // Expression itself
            for (int i = 0; i < Childs.Count; i++)
            {
                // A null child, meaning an absent input or ELSE, equals only a null child at the
                // same index; two nulls count as equal.
                if ((Childs[i] == null) != (castedExpressionNode.Childs[i] == null))
                {
                    return false;
                }

                if (Childs[i] != null && castedExpressionNode.Childs[i] != null &&
                    !Childs[i].Equals(castedExpressionNode.Childs[i]))
                {
                    return false;
                }
            }

            // With no WHEN pairs, matching children are enough for equality.
            if (m_whenList.Count == 0)
            {
                return true;
            }

            // matched[j] marks pairs of the other node that have already been claimed, so two
            // identical pairs here need two identical pairs there.
            bool[] matched = new bool[m_whenList.Count];
            for (int i = 0; i < matched.Length; i++)
            {
                matched[i] = false;
            }
            foreach (KeyValuePair<ExpressionNode, ExpressionNode> nodePair in m_whenList)
            {
                bool found = false;
                for (int j = 0; j < castedExpressionNode.m_whenList.Count; j++)
                {
                    // A pair matches only when both its condition and its result are equal; a pair
                    // with the same condition but a different result lets the search continue.
                    if (!matched[j])
                    {
                        if (nodePair.Key.Equals(castedExpressionNode.m_whenList[j].Key))
                        {
                            if (nodePair.Value.Equals(
                                castedExpressionNode.m_whenList[j].Value))
                            {
                                matched[j] = true;
                                found = true;
                                break;
                            }
                        }
                    }
                }
                if (!found)
                {
                    return false;
                }
            }
            // Example: (x,1),(y,2) against (y,2),(x,1) claims index 1 and then index 0, so every
            // flag is set and the nodes are equal.
            foreach (bool match in matched)
            {
                if (!match)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Gets the case sub node value.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <exception cref="System.ArgumentNullException">result is null.</exception>
        protected void GetCaseSubNodeValue(StringBuilder result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            // Index 0 must exist even for a CASE without an input; a null there writes nothing,
            // giving a plain CASE followed by WHEN.
            if (Childs[0] != null)
            {
                result.Append(' ');
                Childs[0].GetExpression(false, result);
            }
        }

        /// <summary>
        /// Gets the else sub node value.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <exception cref="System.ArgumentNullException">result is null.</exception>
        protected void GetElseSubNodeValue(StringBuilder result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            // ELSE is written only when a second child exists and is not null.
            if (Childs.Count > 1 && Childs[1] != null)
            {
                result.Append("\r\n ELSE ");
                Childs[1].GetExpression(false, result);
            }
        }

        /// <summary>
        /// Gets the expression.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <exception cref="System.ArgumentNullException">result is null.</exception>
        protected override void GetExpression(StringBuilder result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            // For input x, one pair a/b and ELSE z, this produces CASE x, then on new lines WHEN a
            // THEN b, ELSE z and END.
            result.Append(Text);
            GetCaseSubNodeValue(result);
            GetWhenSubNodesValue(result);
            GetElseSubNodeValue(result);
            result.Append("\r\nEND");
        }

        /// <summary>
        /// Gets the when sub nodes value.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <exception cref="System.ArgumentNullException">result is null.</exception>
        protected void GetWhenSubNodesValue(StringBuilder result)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            // Each pair starts on a new line with a leading space and is written in stored order;
            // conditions and results are not enclosed in brackets.
            foreach (KeyValuePair<ExpressionNode, ExpressionNode> nodes in m_whenList)
            {
                result.Append("\r\n WHEN ");
                nodes.Key.GetExpression(false, result);
                result.Append(" THEN ");
                nodes.Value.GetExpression(false, result);
            }
        }

        #endregion
    }
}
