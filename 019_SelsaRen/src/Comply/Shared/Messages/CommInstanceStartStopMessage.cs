/*
 * Message pairing one instance with a Stop flag, both stored as given. The parameterless
 * constructor leaves Instance null.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommInstanceStartStopMessage : CommMessageBase
	{
		public CommInstanceStartStopMessage(InstanceId session, bool stop)
		{
			Instance = session;
			Stop = stop;
		}

		public CommInstanceStartStopMessage()
		{
		}

		public InstanceId Instance { get; set; }
		public bool Stop { get; set; }
	}
}
