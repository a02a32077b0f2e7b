using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// File group collection
    /// </summary>
    public sealed class FileGroupCollection : SqlObjectsBase<FileGroup>
    {
        /// <summary>
        /// Creates a new instance of the file group collection
        /// </summary>
        /// <param name="aDatabase">Parent database</param>
        internal FileGroupCollection(Database aDatabase)
        {
            Parent = aDatabase;

            // FileGroups yields data spaces of several kinds, and only plain file groups are
            // wrapped.
            foreach (Sql2005DataSpace dataSpace in aDatabase.Scripter.FileGroups)
            {
                // Skips data spaces that are not Sql2005FileGroup; casting them on the next line
                // would throw.
                if (!(dataSpace is Sql2005FileGroup)) continue;
                Add(new FileGroup((Sql2005FileGroup)dataSpace, aDatabase));
            }
        }

        /// <summary>
        /// The database this collection resides in
        /// </summary>
        /// <value></value>
        public Database Parent { get; }
    }

}
