/*
 * Extends the 2008 index-header query with a text rewrite that widens its index-type filter, and
 * tests a row's index_type for the value 6 that the rewrite adds.
 */
namespace SelsaRen.Common.Scripting.Metadata
{
    using System;
    using System.Data.Common;

    /// <summary>
    /// productline: 3, 6, 9
    /// </summary>
    public class LightIndexes2012 : LightIndexes2008
    {
        /// <summary>
        /// The new modifier only hides the base method, so calls made through LightIndexes2008
        /// still get the unrewritten query.
        /// </summary>
        public new static string GetQuery()
        {
            var q2008 = LightIndexes2008.GetQuery();
            return UpgradeQuery(q2008);
        }

        private static string UpgradeQuery(string sql2008)
        {
            // change type IN (1, 2, 4) to IN (1, 2, 4, 6) to add columnstore index support
            return sql2008?.Replace("t1.[type] in (1, 2, 4)", "t1.[type] in (1, 2, 4, 6)");
        }

        internal static bool IsColumnstoreIndex(DbDataReader rd)
        {
            // Unboxes the value at ordinal 3 directly as byte, which throws InvalidCastException
            // for DBNull or any other type.
            var type = (byte)rd[LightIndexes2008.INDEX_TYPE];
            return type == 6;
        }
    }
}
