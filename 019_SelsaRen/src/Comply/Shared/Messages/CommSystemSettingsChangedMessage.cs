/*
 * Message carrying a SystemSettings reference. The parameterless constructor leaves it null, and
 * the other constructor stores its argument as given.
 */
using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Messages
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommSystemSettingsChangedMessage : CommMessageBase
	{
		public CommSystemSettingsChangedMessage()
		{
		}

		public CommSystemSettingsChangedMessage(SystemSettings systemSettings)
		{
			SystemSettings = systemSettings;
		}

		public SystemSettings SystemSettings { get; set; }
	}
}
