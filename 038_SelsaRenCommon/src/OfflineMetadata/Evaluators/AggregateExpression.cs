using System.Collections.Generic;
using SelsaRen.Common.Scripting.Types;
using System.Globalization;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
	/// <summary>
	/// Computes Sum, Max or Min over one column; the column index and type are resolved on first
	/// use and cached.
	/// </summary>
	public class AggregateExpression
	{
		#region Data used for evaluator
		/// <summary>
		/// function type used in expression
		/// </summary>
		private AggregateType m_function;

		/// <summary>
		/// column name that is arguments in expression
		/// </summary>
		private string m_columnName;

		private string m_aggregateColumnName = string.Empty;

		/// <summary>
		/// type of column used as argument
		/// </summary>
		private ColumnType m_columnType = ColumnType.IntColumn;

		/// <summary>
		/// index of column columnType
		/// </summary>
		private int m_columnIndex = -1;

		/// <summary>
		/// flag to indicate if columnType is variant
		/// </summary>
		private bool m_isVariant;
        #endregion

        public enum AggregateType
        {
            Sum,
            Max,
            Min
        }

		/// <summary>
		/// function type used
		/// </summary>
		public AggregateType AggregateFunction
		{
			get { return m_function; }
			set { m_function = value; }
		}

		/// <summary>
		/// Column name used as argument
		/// </summary>
		public string ColumnName
		{
			get { return m_columnName; }
		}

		public string AggregateColumnName
		{
			get { return m_aggregateColumnName; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="function">type of function</param>
		/// <param name="columnName">argument of expression</param>
		public AggregateExpression(AggregateType function, string columnName, string aggregateColumnName)
		{
			m_columnName = columnName;
			m_function = function;
			m_aggregateColumnName = aggregateColumnName;
		}

		internal object EvaluateFunction(IEnumerable<SimpleDataRow> aggregateData)
		{
			// The index is bound from the first row's owner table and reused on later calls, so
			// all rows passed later must share that layout; with no rows nothing is bound.
			if (m_columnIndex < 0)
			{
				// init bounded indexes
				foreach (SimpleDataRow row in aggregateData)
				{
					m_columnIndex = row.Owner.Columns.GetColumnIndexByName(m_columnName);
					m_columnType = row.Owner.Columns[m_columnIndex].Type;

					if (m_columnType == ColumnType.VariantColumn)
					{
						m_isVariant = true;
					}

					break;
				}
			}

			switch (m_function)
			{
				case AggregateType.Sum:
					long longSum = 0;

					foreach (SimpleDataRow row in aggregateData)
					{
						// Each value is widened to long, so the sum is returned as long whatever
						// the column type; a DBNull value throws here.
						longSum += System.Convert.ToInt64(row[m_columnIndex], CultureInfo.InvariantCulture);
					}
					return longSum;
				case AggregateType.Max:
					// The search starts from DBNull, so it relies on CompareValues ranking DBNull
					// below any value; with no rows it returns DBNull.
					object maxValue = System.DBNull.Value;
					foreach (SimpleDataRow row in aggregateData)
					{
						if (TypeHelper.CompareValues(m_columnType, maxValue, row[m_columnIndex]) < 0)
						{
							maxValue = row[m_columnIndex];
						}
					}
					return maxValue;
				case AggregateType.Min:
					// The start value is int.MaxValue, or double.MaxValue for Float, so an empty
					// input returns that start value and not DBNull.
					object minValue = int.MaxValue;
					ColumnType minSumType = m_columnType;

					// handle particular variant case
					if (m_isVariant)
					{
						// For a variant column, the comparison type is taken from the first row's
						// runtime value.
						foreach (SimpleDataRow row in aggregateData)
						{
							minSumType = TypeHelper.GetColumnTypeByValue(row[m_columnIndex]);
							break;
						}
					}

					// specific cases
					if (minSumType == ColumnType.FloatColumn)
					{
						minValue = double.MaxValue;
					}

					bool hasMinValue = false;
					foreach (SimpleDataRow row in aggregateData)
					{
						if (!hasMinValue || TypeHelper.CompareValues(minSumType, minValue, row[m_columnIndex]) > 0)
						{
							minValue = row[m_columnIndex];
							hasMinValue = true;
						}
					}
					return minValue;
				default:
					return null;
			}
		}
	}
}
