/*
 * Pairs a server instance with its current status value and reports whether it is running.
 */
using SelsaRen.Comply.Shared.Communication;

namespace SelsaRen.Comply.Shared.Status
{
	public class ServerStatus : NotifyPropertyChanged<ServerStatus>
	{
		public InstanceId Server { get; set; }
		public ServerStatuses Status { get; set; }

		internal bool IsRunning()
		{
			return Status == ServerStatuses.Running;
		}
	}
}
