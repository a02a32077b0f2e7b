/*
 * Message carrying one Configuration together with an instance id, a user name and warning text.
 * Only Configuration is set by a constructor. The other three properties stay null until they are
 * set through their setters.
 */
using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Messages
{
	/// <summary>
	/// Update configuration completed.
	/// <remarks>Atomic change of a single Configuration value</remarks>
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class CommUpdateConfigurationMessage : CommMessageBase
	{
		public CommUpdateConfigurationMessage()
		{
		}

		public CommUpdateConfigurationMessage(Configuration configuration)
		{
			Configuration = configuration;
		}

		public InstanceId InstanceId { get; set; }
		public Configuration Configuration { get; set; }
        public String Username { get; set; }
        public String WarningMessage { get; set; }
	}
}
