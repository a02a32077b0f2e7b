/*
 * Communication identity for a before-after instance, built like the auditing one but with a
 * "BeforeAfterInstance" prefix, so the two ids for the same SQL instance compare unequal.
 */
using SelsaRen.Common.Logging;
using System;

namespace SelsaRen.Audit.Shared.Communication
{
	[Serializable]
	public class BeforeAfterCommunicationId : CommunicationId
	{
		public BeforeAfterCommunicationId(InstanceName fullInstanceName)
		{
			this.FullInstanceName = fullInstanceName;
			this.ServerName = fullInstanceName.HostName;
			this.Id = String.Format("{0}.{1}", "BeforeAfterInstance", this.FullInstanceName.GetSqlInstanceNameForCommunicationId());
		}

		public InstanceName FullInstanceName { get; set; }
	}
}
