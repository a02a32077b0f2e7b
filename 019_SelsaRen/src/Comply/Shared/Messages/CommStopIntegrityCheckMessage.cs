/*
 * Message type that declares no data of its own, only a constructor.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommStopIntegrityCheckMessage : CommMessageBase
	{
		public CommStopIntegrityCheckMessage()
		{
		}
	}
}
