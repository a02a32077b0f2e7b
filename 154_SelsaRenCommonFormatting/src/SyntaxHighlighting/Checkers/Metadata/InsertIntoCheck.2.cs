using System.Linq;

using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Check syntax errors in INSERT INTO statement.
    /// </summary>
    internal class InsertIntoCheck : SyntaxErrorCheck
    {
        #region Fields
        /// <summary>
        /// Holds the table name.
        /// </summary>
        private readonly ObjectName m_tableName;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="error">Syntax error</param>
        /// <param name="baseLocation">Location</param>
        /// <param name="tableName">Table name.</param>
        public InsertIntoCheck(SyntaxError error, Location baseLocation, ObjectName tableName) : base(error, baseLocation)
        {
            m_tableName = tableName;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines whether need add error.
        /// </summary>
        /// <param name="metadataHelper">The metadata helper.</param>
        /// <returns>True - need; otherwise false.</returns>
        internal override bool NeedAddErrors(MetadataHelper metadataHelper)
        {
            ObjectItem tableItem = metadataHelper.FindObject(m_tableName, SelsaRen.Common.Refactoring.Enums.SqlTypes.Table);
            if (tableItem != null)
            {
                // The error stands only when the target table is known and has at least one
                // identity column. An unknown table never reports.
                return tableItem.Columns.Any(column => column.IsIdentity);
            }
            return false;
        }
        #endregion
    }
}
