/*
 * Wraps SMO database permission entries so that each exposes its permission type as a
 * DatabasePermissionSet. CreateFromSmo turns an SMO array into wrappers, optionally keeping only
 * the entries whose permission set overlaps a filter.
 */
using System.Collections.Generic;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Represents a permission-related information about a database (s)uch as the grantee and the grantor
    /// </summary>
    public sealed class DatabasePermissionInfo : PermissionInfo
    {
        internal DatabasePermissionInfo(Microsoft.SqlServer.Management.Smo.DatabasePermissionInfo pi)
        : base(pi)
        {
            PermissionType = DatabasePermissionSet.CreateFromSmo(pi.PermissionType);
        }

        /// <summary>
        /// The database permission types. Corresponds to T-SQL STRING DatabasePermissionInfo element PermissionName.
        /// </summary>
        public DatabasePermissionSet PermissionType { get; }

        internal static DatabasePermissionInfo[] CreateFromSmo(Microsoft.SqlServer.Management.Smo.DatabasePermissionInfo[] infos, DatabasePermissionSet filter)
        {
            DatabasePermissionInfo[] result;
            // A null filter keeps every entry, in input order, in an array the same length as the
            // input.
            if (null == filter)
            {
                result = new DatabasePermissionInfo[infos.Length];
                for (int i = 0; i < infos.Length; i++)
                {
                    result[i] = new DatabasePermissionInfo(infos[i]);
                }
            }
            else
            {
                var list = new List<DatabasePermissionInfo>();
                foreach (var info in infos)
                {
                    var pi = new DatabasePermissionInfo(info);
                    // Each entry is converted before it is tested, because the test runs on the
                    // converted permission set; if no entry overlaps the filter, the result is an
                    // empty array.
                    if (pi.PermissionType.IsOverlappedWith(filter))
                    {
                        list.Add(pi);
                    }
                }

                result = list.ToArray();
            }

            return result;
        }
    }
}
