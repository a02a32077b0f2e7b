/*
 * Holds one column entry for a projection: the column to read (which may carry a "t1."/"t2."
 * prefix or be "t1.*"), an optional output name, and, in the third form, an expression with its
 * result type. Fields are readonly, so each instance stays as its constructor left it.
 */
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	public class ColumnSelector
	{
		#region Used Data
		/// <summary>
		/// NewColumnName and Expression stay null here, and Type keeps the default value of
		/// ColumnType.
		/// </summary>
		public ColumnSelector(string columnName)
		{
			m_columnName = columnName;
		}

		public ColumnSelector(string columnName, string newColumnName)
		{
			m_columnName = columnName;
			m_newColumnName = newColumnName;
		}

		/// <summary>
		/// NewColumnName stays null in this form, so columnName is the only name the caller gets.
		/// </summary>
		public ColumnSelector(Expression expression, string columnName, ColumnType type)
		{
			m_columnName = columnName;
			m_expression = expression;
			m_type = type;
		}

		private readonly string m_columnName;
		private readonly string m_newColumnName;
		private readonly Expression m_expression;
		private readonly ColumnType m_type;
		#endregion //Used Data

		internal string ColumnName
		{
			get { return m_columnName; }
		}

		internal string NewColumnName
		{
			get { return m_newColumnName; }
		}

		internal ColumnType Type
		{
			get { return m_type; }
		}

		internal Expression Expression
		{
			get { return m_expression; }
		}
	}
}
