using System;
using System.Text;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node for an OVER expression/clause
	/// </summary>
	internal class OverClauseNode : ExpressionNode
	{
		private readonly OrderByExpressionListNode m_orderByNode;
		private readonly ExpressionListNode m_partitionNode;
		private readonly OverClauseRowsRangePartNode m_rowsOrRangeNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="OverClauseNode"/> class.
		/// </summary>
		/// <param name="orderByNode">The order by expression.</param>
		/// <param name="partitionNode">The partition expression.</param>
		/// <param name="rowsOrRangeNode">The rows or range expression.</param>
		public OverClauseNode(ExpressionNode orderByNode, ExpressionNode partitionNode, ExpressionNode rowsOrRangeNode)
			: base(string.Empty, null)
		{
			// Arguments of any other node type become null and are left out, both in comparisons
			// and in the generated text.
			m_orderByNode = orderByNode as OrderByExpressionListNode;
			m_partitionNode = partitionNode as ExpressionListNode;
			m_rowsOrRangeNode = rowsOrRangeNode as OverClauseRowsRangePartNode;
		}

		#region public method

		/// <summary>
		/// Verifies if this expression node equals to a given expression node.
		/// </summary>
		/// <param name="expressionNode">
		/// An expression node to compare to this instance.
		/// </param>
		/// <returns></returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			OverClauseNode overClause = expressionNode as OverClauseNode;
			if (overClause != null)
			{
				// Each part must be missing from both nodes, or present in both and equal, so the
				// comparison is symmetric.
				if (m_orderByNode != null)
				{
					if (overClause.m_orderByNode == null)
					{
						return false;
					}
					if (!m_orderByNode.Equals(overClause.m_orderByNode))
					{
						return false;
					}
				}
				else if (overClause.m_orderByNode != null)
				{
					return false;
				}
				if (m_partitionNode != null)
				{
					if (overClause.m_partitionNode == null)
					{
						return false;
					}
					if (!m_partitionNode.Equals(overClause.m_partitionNode))
					{
						return false;
					}
				}
				else if (overClause.m_partitionNode != null)
				{
					return false;
				}
				if (m_rowsOrRangeNode != null)
				{
					if (overClause.m_rowsOrRangeNode == null)
					{
						return false;
					}
					if (!m_rowsOrRangeNode.Equals(overClause.m_rowsOrRangeNode))
					{
						return false;
					}
				}
				else if (overClause.m_rowsOrRangeNode != null)
				{
					return false;
				}
				return true;
			}
			return false;
		}
		#endregion
		#region public methods

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			GetExpression(sb);
			return sb.ToString();
		}
		#endregion
		#region protected methods

		/// <summary>
		/// Gets the expression.
		/// </summary>
		/// <param name="result">The result.</param>
		protected override void GetExpression(StringBuilder result)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			// Parts are written in SQL order: PARTITION BY, then ORDER BY, then ROWS or RANGE,
			// with a single space between parts that are present.
			result.Append("OVER (");
			bool needSeparator = false;
			if (m_partitionNode != null)
			{
				result.Append("PARTITION BY ");
				bool needPartSeparator = false;
				// The partition list writes its own children here, with ", " between them.
				foreach (var exp in m_partitionNode.Childs)
				{
					if (needPartSeparator)
					{
						result.Append(", ");
					}
					exp.GetExpression(false, result);
					needPartSeparator = true;
				}
				needSeparator = true;
			}
			if (m_orderByNode != null)
			{
				if (needSeparator)
				{
					result.Append(" ");
				}
				result.Append("ORDER BY ");
				m_orderByNode.GetExpression(false, result);
				needSeparator = true;
			}
			if (m_rowsOrRangeNode != null)
			{
				if (needSeparator)
				{
					result.Append(" ");
				}
				m_rowsOrRangeNode.GetExpression(false, result);
			}

			result.Append(")");
		}
		#endregion
	}
}
