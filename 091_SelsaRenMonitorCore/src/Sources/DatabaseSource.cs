/*
 * A database source whose availability is read from sys.databases over the parent server's
 * connection. Params carries the database name, combined with the parent's parameters when there
 * are any, for queries run against this source.
 */
using System;
using System.Data.SqlClient;
using System.Linq;

using SelsaRen.Monitor.Core.Sql;

namespace SelsaRen.Monitor.Core.Sources
{
    public class DatabaseSource : SourceBase
    {
        private SqlConnectionParams m_params;
        /// <summary>
        /// In sys.databases, state 0 is ONLINE; any other state counts as unavailable.
        /// </summary>
        private const string AVAILABILITY_QUERY = "SELECT state FROM sys.databases WHERE name = @DatabaseName";

        public DatabaseSource(Guid id, int databaseId, SqlConnectionParams connectionParams)
            : base(id)
        {
            DatabaseId = databaseId;
            Type = SourceType.Database;
            m_params = connectionParams;
        }

        public int DatabaseId { get; set; }

        public override object Params
        {
            get
            {
                var myParams = new { DatabaseName = Name };
                if (Parent == null || Parent.Params == null)
                    return myParams;

                return myParams.Combine(Parent.Params);
            }
        }

        /// <summary>
        /// Returns the parameters given at construction instead of inheriting them from the parent.
        /// </summary>
        public override LoginInfo ConnectionParams
        {
            get
            {
                return m_params;
            }
        }

        /// <summary>
        /// Connects with the parent's parameters, not m_params. Any exception, including the one
        /// First throws when no row matches the name, marks the source unavailable.
        /// </summary>
        public override bool CheckAvailable()
        {
            try
            {
                using (var client = new SqlServerConnection((SqlConnectionParams)Parent.ConnectionParams))
                {
                    try
                    {
                        var result = client.Query<byte>(AVAILABILITY_QUERY, new { DatabaseName = Name }).First();
                        if (result == 0)
                            IsAvailable = true;
                        else
                            IsAvailable = false;
                    }
                    catch
                    {
                        IsAvailable = false;
                    }
                }
            }
            catch
            {
                IsAvailable = false;
            }
            return IsAvailable;
        }
    }
}
