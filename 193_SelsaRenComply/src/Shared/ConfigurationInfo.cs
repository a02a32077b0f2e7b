/*
 * Carries an instance identity, its configuration, and an error text together as one serializable
 * unit.
 */
using System;

namespace SelsaRen.Comply.Shared
{
	[Serializable]
	[System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
	public class ConfigurationInfo
	{
		/// <summary>
		/// Error defaults to an empty string, while the parameterless constructor leaves all three
		/// properties null.
		/// </summary>
		public ConfigurationInfo(InstanceId sessionInfo, Configuration config, string error = "")
		{
			this.SessionInfo = sessionInfo;
			this.Config = config;
			this.Error = error;
		}

		public ConfigurationInfo()
		{
		}

		public InstanceId SessionInfo { get; set; }
		public Configuration Config { get; set; }
		public string Error { get; set; }
	}
}
