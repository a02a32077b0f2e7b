/*
 * Caches one framework table per element type and re-queries it only when its checksum or the
 * connection changes. FrameworkTable runs a CHECKSUM_AGG over the table and compares the result
 * with the stored checksum and connection. On a match it returns the cached list; otherwise it
 * stores the new checksum and connection and loads the rows. The lock makes callers of one
 * instance take turns, so the cache fields are read and written together.
 */
using System.Collections.Generic;
using System.Linq;

using SelsaRen.Common.MsSQL.Db;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.Util;

using Microsoft.Data.SqlClient;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service
{
    public class FrameworkPocoWrapper<T>
    {
        private List<T> m_frameworkTable = new List<T>();
        private int? m_checkSum = null;
        private MsSQLConnectionInfo m_info;
        private object m_lock = new object();

        public List<T> FrameworkTable(MsSQLConnectionInfo info)
        {
            lock (m_lock)
            {
                try
                {
                    string name = info.GetFrameworkTableName();
                    int currentDB = info.GetDatabaseID();
                    // This is true for every type except the log table. Those tables are filtered
                    // by DatabaseId and queried through the framework table name, while the log
                    // table uses an empty name and a group-by script.
                    bool definedlogTable = typeof(T) != typeof(SelsaRen_SourceControl_DatabaseLog);
                    var schema = FrameworkPoco<T>.Schema;
                    var tableName = FrameworkPoco<T>.TableName;
                    var script = @"SELECT CHECKSUM_AGG(BINARY_CHECKSUM(*)) FROM [" + schema + "].[" + tableName +
                                 "] WITH (NOLOCK);";
                    if (definedlogTable)
                    {
                        script = script.Replace(";", " WHERE DatabaseId = @DatabaseId;");
                    }

                    var chk = (int?)script.ExecuteScalar(info, definedlogTable ? name : string.Empty,
                                                         new { DatabaseId = currentDB }, false);
                    // A null checksum never matches, so a NULL result always reloads. For example,
                    // a stored 1234 and a current 1234 on an equal connection return the cached
                    // rows without a second query.
                    if (chk != null && chk == m_checkSum && info.EqualsWith(m_info))
                        return m_frameworkTable;

                    m_info = info;
                    m_checkSum = chk;

                    string command = (!definedlogTable)
                                         ? FrameworkPoco<T>.GetGroupByLogTableScript()
                                         : FrameworkPoco<T>.GetSelectScript(currentDB);
                    m_frameworkTable = command.Query<T>(info, definedlogTable ? name : string.Empty, null, true)
                                              .ToList();
                }
                catch
                {
                }

                // If any step throws, the previous list is returned, although the checksum and
                // connection may already have been updated.
                return m_frameworkTable;
            }
        }
    }
}
