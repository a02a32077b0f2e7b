/*
 * Holds a fixed agent version and reports whether a supplied version is greater than it.
 */
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.Agent
{
	public class VersionProvider : IVersionProvider
	{
		public int AgentVersion = 18;

		public bool CompareAgentVersion(int version)
		{
			if(AgentVersion < version)
				return true;
			
			return false;
		}

		public int SendAgentVersion()
		{
			return AgentVersion;
		}
	}
}
