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

						// The returned state is ignored. The database counts as reachable when the
						// query runs without throwing, and an unknown name still returns true.
						conn.Query<byte>("SELECT state FROM sys.databases WHERE name = @DatabaseName", new { DatabaseName = m_database.Name }).FirstOrDefault();
						return true;
					}
					catch
					{
						return false;
					}
				}
			}
			return false;
		}
	}
}
