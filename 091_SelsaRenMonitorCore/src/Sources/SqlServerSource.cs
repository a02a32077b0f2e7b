/*
 * A SQL Server instance in the source tree, holding its own connection parameters and checking
 * reachability with a trivial query. Only NtAuth servers follow their parent's availability; with
 * any other authentication they ignore the parent.
 */
using System;
using System.Data.SqlClient;

using SelsaRen.Monitor.Core.Sql;

namespace SelsaRen.Monitor.Core.Sources
{
    public class SqlServerSource : SourceBase
    {
        private SqlConnectionParams m_params;
        private const string AVAILABILITY_QUERY = "SELECT 1";

        public SqlServerSource(Guid id, SqlConnectionParams connectionParams)
            : base(id)
        {
            Type = SourceType.Server;
            m_params = connectionParams;
            IgnoreParent = (m_params.AuthenticationType != SelsaRen.Monitor.Shared.CRD.Types.ServerAuthenticationType.NtAuth);
        }

        public override LoginInfo ConnectionParams
        {
            get
            {
                return m_params;
            }
        }

        /// <summary>
        /// Unlike the other sources, the parent's parameters are not merged in.
        /// </summary>
        public override object Params
        {
            get
            {
                return new { ServerName = Name };
            }
        }

        public override bool CheckAvailable()
        {
            try
            {
                using (var client = new SqlServerConnection(m_params))
                {
                    try
                    {
                        client.Query<object>(AVAILABILITY_QUERY);
                        // A successful query still reports the parent chain's state unless the
                        // parent is ignored.
                        IsAvailable = (Parent != null && !IgnoreParent) ? Parent.IsAvailableWithParent : true;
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

            // Returns the combined flag, which for a server that ignores its parent equals
            // IsAvailable.
            return IsAvailableWithParent;
        }

        /// <summary>
        /// Replaces the parameters with a new instance built from the stored values, which
        /// reapplies name normalisation and rebuilds the connection string; the user name comes
        /// from UsernameWithDomain.
        /// </summary>
        protected override void ReinitializeParent()
        {
            m_params = new SqlConnectionParams(m_params.ServerName, m_params.UsernameWithDomain, m_params.Password, m_params.AuthenticationType, m_params.DatabaseName);
        }
    }
}
