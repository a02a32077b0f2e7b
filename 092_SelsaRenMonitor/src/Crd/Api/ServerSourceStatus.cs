/*
 * Reports a server as available when a connection opens and SELECT 1 returns 1. Query exceptions
 * are not caught here but reach the base class, which records them as unavailable.
 */
using SelsaRen.Monitor.Shared;
using System.Linq;

namespace SelsaRen.Monitor.Crd.Api
{
	public class ServerSourceStatus : SourceStatus
    {
		private MonitorServer m_server;

		public ServerSourceStatus(MonitorServer server, SourceStatus parent)
		{
			m_server = server;
			m_parentSource = parent;
		}

		public override bool CheckStatus()
		{
			using(var conn = SharedHelpers.GetOpenServerConnection(m_server))
			{	
				if(conn != null)
					return (1 == conn.Query<int>("SELECT 1").FirstOrDefault());
			}
			return false;
		}
	}
}
