using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommFilePieceRequestMessage : CommMessageBase
	{
	}
}
