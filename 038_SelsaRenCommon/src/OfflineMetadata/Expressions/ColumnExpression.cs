/*
 * Reads one named column from a row. The name is resolved to an index through the row's owning
 * table on first use, and that index is cached for every later row. One instance must therefore
 * only see rows whose tables share the same column layout.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.OfflineMetadata.Properties;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Expression that returns column value from a row.
    /// </summary>
    public class ColumnExpression : Expression
    {
        #region Constants and Fields

        private readonly string m_columnName;

        /// <summary>
        /// -1 means the index is not yet resolved.
        /// </summary>
        private int m_columnIndex = -1;

        #endregion

        #region Constructors

        public ColumnExpression(string columnName)
        {
            m_columnName = columnName;
        }

        #endregion

        #region Instance Methods

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            // A null row throws here, before any lookup.
            if (sourceRow == null)
                throw new ArgumentNullException(
                    "sourceRow");

            DetectColumnIndex(sourceRow);

            return sourceRow[m_columnIndex];
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            if (sourceRow == null)
                throw new ArgumentNullException(
                    "sourceRow");

            DetectColumnIndex(sourceRow);

            return sourceRow.Owner.Columns[m_columnIndex].Type;
        }

        private void DetectColumnIndex(SimpleDataRow sourceRow)
        {
            if (m_columnIndex == -1)
            {
                m_columnIndex = sourceRow.Owner.Columns.GetColumnIndexByName(m_columnName);

                // A missing column throws ArgumentException and leaves the index negative, so the
                // next call tries the lookup again.
                if (m_columnIndex < 0)
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                                                              Resources.ColumnNotFound,
                                                              m_columnName));
            }
        }

        #endregion
    }
}
