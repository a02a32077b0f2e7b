/*
 * Check holding a ready-made syntax error, which is reported only when the target is found as a
 * table in metadata and has at least one identity column. A table that is not found reports
 * nothing.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    using System.Linq;
    using Refactoring.Helpers;
    using Refactoring.Types;

    class InsertIntoCheck : SyntaxErrorCheck
    {
        private readonly ObjectName m_tableName;

        public InsertIntoCheck(SyntaxError error, Location baseLocation, ObjectName tableName) : base(error, baseLocation)
        {
            m_tableName = tableName;
        }

        /// <summary>
        /// Only Table is searched, so an object of the same name that is not a table is not found
        /// here, and the result is false.
        /// </summary>
        internal override bool NeedAddErrors(MetadataHelper metadataHelper)
        {
            ObjectItem table = metadataHelper.FindObject(m_tableName, Common.Refactoring.Enums.SqlTypes.Table);

            if (table != null)
            {
                return table.Columns.Any(column => column.IsIdentity);
            }

            return false;
        }
    }
}
