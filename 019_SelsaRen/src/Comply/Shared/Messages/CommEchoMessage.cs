/*
 * Message carrying a text payload. The parameterless constructor leaves Text null.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommEchoMessage : CommMessageBase
	{
		public CommEchoMessage(string echo)
		{
			Text = echo;
		}

		public CommEchoMessage()
		{
		}

		public string Text { get; set; }
	}
}
