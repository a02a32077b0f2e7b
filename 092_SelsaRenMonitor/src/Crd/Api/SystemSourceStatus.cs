/*
 * Machine-level status with no parent, so its parent check passes at once. Availability comes from
 * MachineConnection.IsAccessible for the machine.
 */
using SelsaRen.Monitor.Shared;

namespace SelsaRen.Monitor.Crd.Api
{
	public class SystemSourceStatus : SourceStatus
    {
		private MonitorMachine m_machine;

		public SystemSourceStatus(MonitorMachine machine)
		{
			m_machine = machine;
			m_parentSource = null;
		}

		public override bool CheckStatus()
		{
			return MachineConnection.IsAccessible(m_machine);
		}
	}
}
