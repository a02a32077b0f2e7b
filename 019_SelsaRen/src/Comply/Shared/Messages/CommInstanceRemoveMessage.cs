/*
 * Message naming one instance. IsInstanceFoundInSystemConfig starts false and is set only through
 * its property.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommInstanceRemoveMessage : CommMessageBase
	{
		public CommInstanceRemoveMessage()
		{
		}

		public CommInstanceRemoveMessage(InstanceId instance)
		{
			Instance = instance;
		}

		public InstanceId Instance { get; set; }

        public Boolean IsInstanceFoundInSystemConfig { get; set; }
	}
}
