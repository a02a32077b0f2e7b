using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommComplyRemoveMessage : CommMessageBase
	{
		public CommComplyRemoveMessage()
		{
		}

		public CommComplyRemoveMessage(InstanceId complyInstance)
		{
			ComplyInstance = complyInstance;
		}

		public InstanceId ComplyInstance { get; set; }

		public bool IsInstanceFoundInSystemConfig { get; set; }
	}
}
