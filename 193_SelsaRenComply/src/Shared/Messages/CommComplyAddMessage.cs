using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommComplyAddMessage : CommMessageBase
	{
		public CommComplyAddMessage()
		{
		}

		public CommComplyAddMessage(InstanceData instance, bool licenseLimitReached)
		{
			Instance = instance;
			LicenseLimitReached = licenseLimitReached;
		}

		public InstanceData Instance { get; set; }

		public bool LicenseLimitReached { get; set; }
	}
}
