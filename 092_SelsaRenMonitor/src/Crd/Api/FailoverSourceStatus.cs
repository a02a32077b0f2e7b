/*
 * Reports a server as available when a SELECT 1 succeeds on it. Its parent check passes when at
 * least one of several candidate sources is available, rather than walking a single parent chain.
 */
using SelsaRen.Monitor.Shared;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Crd.Api
{
	public class FailoverSourceStatus : SourceStatus
    {
		private MonitorServer m_server;
		private IEnumerable<MonitorSource> m_parents;

		public FailoverSourceStatus(MonitorServer server, IEnumerable<MonitorSource> parents)
		{
			m_server = server;
			m_parents = parents;
		}

		public override bool CheckStatus()
		{
			using (var conn = SharedHelpers.GetOpenServerConnection(m_server))
			{
				if (conn != null)
					return (1 == conn.Query<int>("SELECT 1").FirstOrDefault());
			}
			return false;
		}

		public override bool IsParentAvaiable(bool forcecheck = false)
		{
			bool result = false;

			if(m_parents == null)
				return true;

			// The || stops at the first available parent, so later parents are not checked. An
			// empty list leaves the result false, while a null list counts as available.
			foreach(var p in m_parents)
				result = result || p.SourceStatus.IsSourceAvaiable(forcecheck);

			return result;
		}
	}
}
