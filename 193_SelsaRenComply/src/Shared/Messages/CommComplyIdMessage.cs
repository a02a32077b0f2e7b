using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommComplyIdMessage : CommMessageBase
	{
		public InstanceId Session { get; set; }
	}
}
