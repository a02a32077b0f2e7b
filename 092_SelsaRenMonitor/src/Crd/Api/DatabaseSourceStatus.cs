/*
 * Decides whether a monitored database is reachable by connecting to its server and reading the
 * database's state from sys.databases. The base class caches the result, and the parent passed in
 * lets callers also check the level above.
 */
using SelsaRen.Monitor.Shared;
using System.Linq;

namespace SelsaRen.Monitor.Crd.Api
{
	public class DatabaseSourceStatus : SourceStatus
    {
		private MonitorServer m_server; 
		private MonitorDatabase m_database;

		public DatabaseSourceStatus(MonitorServer server, MonitorDatabase db, SourceStatus parent)
		{
			m_server = server;
			m_database = db;
			m_parentSource = parent;
		}

		public override bool CheckStatus()
		{
			using (var conn = SharedHelpers.GetOpenServerConnection(m_server))
			{
				if(conn != null)
				{
					try
					{

						// The database counts as reachable only when it exists and its state is ONLINE (0).
						return conn.Query<byte?>("SELECT state FROM sys.databases WHERE name = @DatabaseName", new { DatabaseName = m_database.Name }).FirstOrDefault() == 0;
					}
					catch
					{
						// Any exception from the query is reported as unavailable instead of
						// propagating.
						return false;
					}
				}
			}
			return false;
		}
	}
}
