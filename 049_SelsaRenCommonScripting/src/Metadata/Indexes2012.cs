using System.Data.Common;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Inherits the 2008 column layout and ordinals. Only the query text is changed.
    /// </summary>
    public class Indexes2012 : Indexes2008
    {
        public static string GetQuery()
        {
            // The 2008 query is reused with its index-type filter widened.
            return UpgradeQuery(Indexes2008.GetQuery());
        }

        internal static string GetQueryById(int id)
        {
            // The widening must also work on the by-id query, so that text must contain the same
            // filter phrase.
            return UpgradeQuery(Indexes2008.GetQueryById(id));
        }

        /// <summary>
        /// The Replace matches the exact text "t1.[type] between 1 and 2", so any change in spacing
        /// or case in the SQL leaves the query unchanged. A null input returns null.
        /// </summary>
        private static string UpgradeQuery(string sql2008)
        {
            if (sql2008 != null)
                return sql2008.Replace(@"t1.[type] between 1 and 2", @"t1.[type] in (1, 2, 5, 6)");
            return null;
        }

        /// <summary>
        /// Ordinal 4 is INDEX_TYPE. The cast unboxes, so the value must be exactly a byte; DBNull
        /// or another numeric type throws InvalidCastException.
        /// </summary>
        internal static bool IsColumnstoreIndex(DbDataReader rd)
        {
            return (((byte)rd[4] == 5) || ((byte)rd[4] == 6));
        }
    }
}
