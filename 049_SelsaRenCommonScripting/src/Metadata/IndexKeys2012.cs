namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Reuses the 2008 key layout with a widened index-type filter.
    /// </summary>
    public class IndexKeys2012 : IndexKeys2008
    {
        public static string GetQuery()
        {
            return UpgradeQuery(IndexKeys2008.GetQuery());
        }

        internal static string GetQueryById(int id)
        {
            return UpgradeQuery(IndexKeys2008.GetQueryById(id));
        }

        /// <summary>
        /// This adds 6 but not 5, unlike Indexes2012. The exact phrase must appear in the SQL, or
        /// the text is returned unchanged. A null input returns null.
        /// </summary>
        private static string UpgradeQuery(string sql2008)
        {
            if (sql2008 != null)
                return sql2008.Replace(@"t1.[type] between 1 and 2", @"t1.[type] in (1, 2, 6)");
            return null;
        }
    }
}
