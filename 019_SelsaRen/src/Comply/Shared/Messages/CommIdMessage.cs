/*
 * Message carrying an InstanceId in Session, which is set only through the property.
 */
using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Communication;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommIdMessage : CommMessageBase
	{
		public CommIdMessage()
		{
		}

		public InstanceId Session { get; set; }
	}
}
