/*
 * Message carrying a sender identity, sent as the subscribe request; UpgradeAvailable starts
 * false.
 */
using SelsaRen.Audit.Shared.Messages;
using System;

namespace SelsaRen.Audit.Shared.Communication
{
	[Serializable]
	public class IdMessage : CommMessageBase
	{
		public IdMessage(CommunicationId id)
		{
			this.Id = id;
			UpgradeAvailable = false;
		}

		public CommunicationId Id { get; set; }
		public Boolean UpgradeAvailable { get; set; }
	}
}
