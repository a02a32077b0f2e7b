using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommStartStopComply : CommMessageBase
	{
		public CommStartStopComply()
		{
		}

		public CommStartStopComply(InstanceId currentComplyInstance, bool stop)
		{
			CurrentComplyInstance = currentComplyInstance;
			Stop = stop;
		}

		public InstanceId CurrentComplyInstance { get; set; }

		public bool Stop { get; set; }
	}
}
