/*
 * Describes one sort key: a column name, its direction and whether string values are compared
 * ordinally. Only the internal constructor can turn ordinal comparison on; the public one leaves
 * it off. A default instance has a null column name and descending direction.
 */
namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    public struct OrderByExpression
    {
        #region Fields

        private readonly bool m_isAscending;

        private readonly string m_columnName;

        private readonly bool m_ordinalCompare;
        #endregion

        #region Properties

        internal bool IsAscending => m_isAscending;

        internal string ColumnName => m_columnName;

        internal bool OrdinalCompare => m_ordinalCompare;

        #endregion

        #region Methods

        public OrderByExpression(bool isAscending, string columnName)
        {
            m_isAscending = isAscending;
            m_columnName = columnName;
            m_ordinalCompare = false;
        }

        internal OrderByExpression(bool isAscending, string columnName, bool ordinalCompare)
        {
            m_isAscending = isAscending;
            m_columnName = columnName;
            m_ordinalCompare = ordinalCompare;
        }

        #endregion
    }
}
