using System;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Logging;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Processor.Distributed
{
	/// <summary>
	/// Alerts actor.
	/// </summary>
	public class AlertsDistributedFileSystemActor : WorkerActor<DistributedMangerActor>
	{
		public AlertsDistributedFileSystemActor(DistributedMangerActor managerActor) : base(managerActor)
		{
		}

		/// <summary>
		/// Try sending messages with a 30s timeout, logging any errors. No error reported to caller.
		/// </summary>
		public System.Threading.Tasks.Task SendLogsToCentral()
		{
			return this.Invoke(() =>
			{
				try
				{
					// The whole zip is buffered in memory before sending; a failure here or in the
					// send is only logged, so the returned task still completes normally.
					byte[] zipData = LoggerController.ZipLogFiles().ToArray();
					// 30000 is the send timeout in milliseconds (30 s).
					this.ManagerActor.CommunicationManager.SendMessage(new CommLogsAuditingResponse(this.ManagerActor.Data.Instance, zipData), 30000);
				}
				catch (Exception e)
				{
					Logger.Exception(e);
				}
			}, false);
		}
	}
}
